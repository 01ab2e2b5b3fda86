using System.Diagnostics;
using System.Text;

public class Trace
{
    private bool _enable;
    private StringBuilder _sb;
    private int _start_count;

    public void Reset(bool enable)
    {
        this._enable = enable;
        if (this._enable)
        {
            this._sb = new StringBuilder();
            // The depth of the call stack here is the baseline. Each log line is indented by how
            // much deeper its caller is than the Reset call.
            this._start_count = new StackTrace().FrameCount;
        }
    }

    public void AddLog(string fmt, params object[] args)
    {
        if (!_enable)
        {
            return;
        }
        // Measured from inside AddLog, as Reset measured from inside itself, so a call made from
        // the same method that called Reset gets no indent and each level deeper one more.
        int depth = new StackTrace().FrameCount - _start_count;
        for (int i = 0; i < depth; i++)
        {
            _sb.Append("|  ");
        }
        _sb.AppendFormat(fmt, args);
        _sb.AppendLine();
    }

    public void Dump()
    {
        if (!_enable)
        {
            return;
        }
        Log.LogInfo(_sb.ToString());
    }
}

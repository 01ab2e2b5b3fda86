using loading;

/// <summary>
/// The base layer's big loading screen: drives loading.BigLoadingPanel (the scene's
/// Canvas/big_loading), made when first shown.
/// </summary>
public class BigLoadingControl
{
    BigLoadingPanel _panel;

    /// <summary>
    /// Shows the panel with msg as its status line, without a progress until SetProgress.
    /// </summary>
    public void ShowBigLoading(string msg)
    {
        if (_panel == null)
            _panel = new BigLoadingPanel();
        _panel.Tip1 = msg;
        _panel.Progress = null;
        _panel.ProgressFormater = null;
        _panel.Show(true);
    }

    /// <summary>
    /// The bar follows prog; fmt's text follows the status line.
    /// </summary>
    public void SetProgress(IProgress prog, ProgressFormater fmt)
    {
        _panel.Progress = prog;
        _panel.ProgressFormater = fmt;
    }

    public void HideBigLoading()
    {
        _panel.Show(false);
    }
}

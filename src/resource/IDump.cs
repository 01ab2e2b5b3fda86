using System.Text;

namespace resource
{
    public interface IDump
    {
        void Dump(StringBuilder sb, string indent);
    }
}

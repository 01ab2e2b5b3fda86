// Stand-in for UnityEngine.WWWForm (Unity engine): the url-encoded body a WWW posts (src adds no fields).
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWWForm
    {
        public byte[] data { get { return new byte[0]; } }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }
    }
}

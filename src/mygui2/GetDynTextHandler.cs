using UnityEngine.UI;

namespace mygui2
{
    /// <summary>
    /// The text to show now; data is what SetDynText was given.
    /// </summary>
    public delegate string GetDynTextHandler(Text text, object data);
}

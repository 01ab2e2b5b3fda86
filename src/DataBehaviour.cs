using UnityEngine;

/// <summary>
/// Inspector-set ini text ("key=value" lines) on a UI object.
/// </summary>
public class DataBehaviour : MonoBehaviour
{
    public string str_data;
}

using UnityEngine;

/// <summary>
/// Options screen behaviour; both Unity callbacks do nothing.
/// </summary>
public class OptionsMngr : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

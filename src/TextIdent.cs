/*
 * Each time the component is enabled, copies the inspector-set Text into a GUIText on the same
 * GameObject, if one exists.
 */
using UnityEngine;

public class TextIdent : MonoBehaviour
{
    Localisation localisation;
  
    public string Text;
    public string[] ListText;
    public int RootIndex;
    public int TextIndex;

    public string resultRoot = string.Empty;
    public string rezultText = string.Empty;
    private GUIText guiText = new GUIText();

    
    

    void OnEnable()
    {
        guiText = GetComponent<GUIText>();

        if (guiText)
        {
            guiText.text = Text;
        }
    }

    
	
}

/*
 * Loads one localisation XML asset into a shared, static XmlDocument when the component starts.
 * Awake publishes the instance through the static field `local`. Start then picks an index, either
 * from langState (Manual) or from the system language (Automatic). It parses the LandXML entry at
 * that index and caches its root element and root node statically.
 */
using System.IO;
using System.Xml;
using UnityEngine;

public class Localisation :MonoBehaviour
{
    public static Localisation local;
    public enum State { Automatic, Manual };
    public State state = State.Automatic;
    public enum LangState { Eng };
    public LangState langState = LangState.Eng;
    public UnityEngine.Object[] LandXML;

    /// <summary>
    /// Static, so all instances share one document, and each later load replaces its contents.
    /// </summary>
    static XmlDocument xmlDocument;
    static XmlElement rootElement;
    static XmlNode rootNode;

    void Awake()
    {
        local = this;

   
        
    }


    void Start()
    {
        IdentLang();
    }

    void IdentLang()
    {
         if (state == State.Manual)
         {
             if (xmlDocument == null)
             {
                 xmlDocument = new XmlDocument();
                 // With no resolver, external resources such as DTDs are not fetched while
                 // loading.
                 xmlDocument.XmlResolver = null;
             }
              IdentXML((int)langState);
         }
         else
         {
             if (xmlDocument == null)
             {
                 xmlDocument = new XmlDocument();
                 xmlDocument.XmlResolver = null;
             }
             IdentXML(IdentSystemLang());
         }
       
    }

    void IdentXML(int index)
    {
        // The asset's string form is parsed as XML. The index must be within LandXML or this
        // throws.
        string file = LandXML[index].ToString();
        xmlDocument.Load(new StringReader(file));
        rootElement = xmlDocument.DocumentElement;
        rootNode = rootElement;

      

    }

    /// <summary>
    /// English gives 0, Russian gives 1, and any other language falls back to 0. LandXML order must
    /// follow this mapping.
    /// </summary>
    int IdentSystemLang()
    {
        int langIndex = 0;

       string systemLang = Application.systemLanguage.ToString();

       switch (systemLang)
       {
           case "English":
               langIndex = 0;
               break;
           case "Russian":
               langIndex = 1;
               break;
       }

       return langIndex;
    }
}

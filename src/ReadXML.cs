using UnityEngine;
using System.Xml.Linq;

/// <summary>
/// Reads the remote settings: the store switch (rateme_id), the cross promotion link and the promo code.
/// When the file cannot be read there is no connection, and the values stay null.
/// </summary>
public class ReadXML : MonoBehaviour {

    public static string rateme_id;
    public static string crossPromoLink;
    public static string promocode;
    public string url;

    void Start()
    {
        try
        {
            XElement settings = XDocument.Load(url).Root;
            rateme_id = (string)settings.Element("rateme_id");
            crossPromoLink = (string)settings.Element("crossPromoLink");
            promocode = (string)settings.Element("promocode");
        }
        catch (System.Exception e)
        {
            Debug.Log("No connection: " + e.Message);
        }
    }
}

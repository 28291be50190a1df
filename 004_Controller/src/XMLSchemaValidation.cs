/// <summary>
/// Parses a string as XML. If it loads, returns true with the document re-serialized as UTF-8
/// bytes; any exception returns false with an empty array.
/// </summary>
internal class XMLSchemaValidation
{
    public static bool TryConvertXml(string inputXML, out byte[] output)
    {
        output = new byte[0];
        System.Xml.XmlDocument xmldoc;
        try
        {
            xmldoc = new System.Xml.XmlDocument();
            // A null resolver stops the parser from fetching external resources.
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(inputXML);
        }
        catch (System.Xml.XmlException)
        {
            return false;
        }
        catch
        {
            return false;
        }
        System.Text.Encoding enc = System.Text.Encoding.UTF8;
        output = enc.GetBytes(xmldoc.OuterXml);
        return true;
    }
}

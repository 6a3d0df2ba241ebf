using System;
using System.Xml.Schema;
using System.Xml;
using System.IO;


/// <summary>
/// Checks an XML string against an XSD string. The error count and messages are kept across calls,
/// so a reused instance reports every earlier error and fails every later check.
/// </summary>
public class XmlValidator
{
    private int nErrors = 0;
    private string strErrorMsg = string.Empty;

    public string Errors {
        get {
            return strErrorMsg;
        }
    }

    public void ValidationHandler(object sender, ValidationEventArgs args) {
        nErrors++;
        // Messages build up one per line, in the order the reader raises them.
        strErrorMsg += args.Message + "\r\n";
    }

    public bool IsValidXml(string strXml, string strXsd) {
        bool bResult = false;
        try {
            //An XmlTextReader is used to supply the schema associated in the XML
            //document to the XmlSchema class
            XmlTextReader reader = new XmlTextReader(new StringReader(strXsd));

            //Create an XmlSchema class and add it to the schemas collection.
            XmlSchemaCollection schemaCollection = new XmlSchemaCollection();
            schemaCollection.Add(null, reader);

            //Set the validation settings. 
            XmlValidatingReader validationReader = new XmlValidatingReader(strXml, XmlNodeType.Document, null);
            // With no resolver, nothing outside the given strings is fetched during validation.
            validationReader.XmlResolver = null;
            validationReader.Schemas.Add(schemaCollection);
            validationReader.ValidationType = ValidationType.Schema;
            validationReader.ValidationEventHandler += ValidationHandler;

            //The Read method must be called to validate the complete xml document.
            while (validationReader.Read()) {
            }
            validationReader.Close();

            if (nErrors > 0) {
                // Any schema error turns into an exception, so it lands in the same false result
                // as a parse failure.
                throw new Exception(strErrorMsg);
            }
            bResult = true;
        }
        catch (Exception) {
            bResult = false;
        }
        return bResult;
    }
}

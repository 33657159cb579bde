/*
 * Holds one domain's licence and converts it to and from XML. ConvertClassObjToXml writes one
 * License element with five attributes, ConvertLicClassesIntoFile wraps several in a Licenses
 * root, and ConvertXmlToClasses reads the License children back. Null strings are written as empty
 * attributes. The list-building instance methods use only their arguments, not the instance's own
 * values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace CommonLibrary
{
    public enum LicStatus
    {
        NotValid,
        Valid,
        Trial,
        TrialExpired,
        Expired,
        Licensed,
        PreLicensed
    }

    /// <summary>A licence of the product for one domain, and its XML form in the licence file.</summary>
    public class LicenseInfo
    {
        public string productName { get; set; }
        public string DomainName { get; set; }
        public DateTime ValidFrom { get; set; }
        public DateTime ValidUntil { get; set; }
        public string LicKey { get; set; }

        public object ConvertClassObjToXml()
        {
            // The dates use the round-trip "o" format in the invariant culture, which
            // ConvertXmlToClass parses with RoundtripKind so that the value and its Kind come back
            // unchanged.
            return new XElement("License", new XAttribute("productName", productName ?? string.Empty), new XAttribute("DomainName", DomainName ?? string.Empty),
                new XAttribute("ValidFrom", ValidFrom.ToString("o", CultureInfo.InvariantCulture)), new XAttribute("ValidUntil", ValidUntil.ToString("o", CultureInfo.InvariantCulture)),
                new XAttribute("LicKey", LicKey ?? string.Empty));
        }

        public object ConvertLicStrToXml(LicenseInfo license)
        {
            return ConvertLicClassesIntoFile(new List<LicenseInfo> { license });
        }

        public object ConvertLicClassesIntoFile(List<LicenseInfo> licenses)
        {
            return new XElement("Licenses", licenses.Select(l => l.ConvertClassObjToXml()));
        }

        public static LicenseInfo ConvertXmlToClass(string xml)
        {
            // A missing attribute casts to null; for the two dates, DateTime.Parse then throws.
            var e = XElement.Parse(xml);
            return new LicenseInfo
            {
                productName = (string)e.Attribute("productName"),
                DomainName = (string)e.Attribute("DomainName"),
                ValidFrom = DateTime.Parse((string)e.Attribute("ValidFrom"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind),
                ValidUntil = DateTime.Parse((string)e.Attribute("ValidUntil"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind),
                LicKey = (string)e.Attribute("LicKey"),
            };
        }

        /// <summary>The licences of a licence file's text; none for empty text.</summary>
        public static List<LicenseInfo> ConvertXmlToClasses(string xml)
        {
            // Only direct License children of the root are read, and the root's name is not
            // checked.
            return string.IsNullOrWhiteSpace(xml) ? new List<LicenseInfo>() : XElement.Parse(xml).Elements("License").Select(e => ConvertXmlToClass(e.ToString())).ToList();
        }
    }
}

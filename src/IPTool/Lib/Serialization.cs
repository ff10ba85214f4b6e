using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;

namespace IPTool.Lib
{
    /// <summary>
    /// Class Serialization
    /// provides methods for serializing, deserializing the data that will be saved to the local files
    /// </summary>
    public class Serialization
    {
        /// <summary>
        /// Serialize data in T to string
        /// </summary>
        /// <typeparam name="T">type of object</typeparam>
        /// <param name="SData">Object</param>
        /// <returns>data in string</returns>
        public static string Serialize<T>(T SData)
        {
            try
            {
                XmlSerializer xmlser = new XmlSerializer(typeof(T));
                MemoryStream ms = new MemoryStream();
                xmlser.Serialize(ms, SData);
                StreamReader SR = new StreamReader(ms);
                // GetBuffer returns the whole backing array, which can be longer than what was
                // written, so only ms.Length bytes are decoded.
                string theXMLStr = UTF8Encoding.UTF8.GetString(ms.GetBuffer(), 0, (int)ms.Length);
                // Closing the reader also closes the memory stream.
                SR.Close();
                return theXMLStr;
            }
            catch
            {
                // Any failure gives an empty string, so callers must treat "" as a failed
                // serialization.
                return "";
            }

        }

        /// <summary>
        /// Deserialize data in string to T
        /// </summary>
        /// <typeparam name="T"> type of object</typeparam>
        /// <param name="xmlString">data in string</param>
        /// <returns>Object</returns>
        public static T Deserialize<T>(string xmlString)
        {
            T SData = default(T);
            try
            {
                MemoryStream ms = new MemoryStream(UTF8Encoding.UTF8.GetBytes(xmlString));
                XmlSerializer deXml = new XmlSerializer(typeof(T));
                SData = (T)deXml.Deserialize(ms);
                return SData;
            }
            catch
            {
                // Empty, malformed or mismatched XML gives default(T), which is null for reference
                // types.
                return SData;
            }
        }
    }
}

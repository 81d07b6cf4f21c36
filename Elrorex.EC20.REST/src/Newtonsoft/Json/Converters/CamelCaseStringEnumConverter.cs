/*
 * Writes enum values by name in camel case, so a member named ZoomIn is written as "zoomIn".
 */
namespace Newtonsoft.Json.Converters
{
    public class CamelCaseStringEnumConverter : StringEnumConverter
    {
        public CamelCaseStringEnumConverter()
        {
            CamelCaseText = true;
        }
    }
}

namespace NLog
{
    using System.Text;

    /// <summary>
    /// Json Conversion
    /// </summary>
    public interface IJsonConverter
    {
        /// <summary>
        /// Serialize any .NET object (including primitive types) to a JSon string
        /// </summary>
        bool SerializeObject(object value, StringBuilder builder);
    }
}

/*
 * An attachment, pairing a name with raw bytes; the public constructor stores both as given
 * without checking for null.
 */
using System.Runtime.Serialization;

namespace Ferret.Services.ErrorReporting
{
  [DataContract]
  public class FileReport
  {
    [DataMember]
    public string Name { get; private set; }

    [DataMember]
    public byte[] Content { get; private set; }

    protected FileReport()
    {
    }

    public FileReport( string strName, byte[] abyData )
    {
        Name = strName;
        Content = abyData;
    }
  }
}

/*
 * Two contracts for saving objects to an XmlWriter and restoring them from an XmlNode.
 */
using System.Xml;

namespace ZENVAREL.Persistence;

public interface IXmlDataSerializer
{
    void SaveState(XmlWriter xmlContainer, bool bTemplate);
    void LoadState(XmlNode xnContainer);
}


public interface IXmlPersistence
{
    void Save(XmlWriter xwDestination);

    void Load(XmlNode xrSource);
}

/*
 * Declares a store of documentation: XML content and named templates go in, and nodes, expanded
 * content, addresses, filter values and items come out, looked up by context and id.
 */
namespace ZENVAREL.Documentation;

using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Documentation content, looked up by context and id, with {{...}} placeholders expanded
/// </summary>
public interface IDocProvider
{
    void AddDocumentationContent(string strXmlContent);
    void AddDocumentationContent(XmlDocument xdNew);
    void AddTemplate(string strId, string strValue);

    XmlNode GetNode(string strContext, string strId);
    string GetContent(string strContext, string strId, object oItem);
    Uri GetUri(string strContext, string strId);
    IReadOnlyCollection<string> GetFilterValues(string strFilter);
    IEnumerable<DocItem> GetItems(string strContext);

    void ShowHelp(string strContext, string strId, string strAnalyticsId);
}

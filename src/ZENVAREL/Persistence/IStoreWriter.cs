namespace ZENVAREL.Persistence;

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Drawing;


/// <summary>
/// Flag values are distinct bits so scopes can be combined; ProjectAndUser is the union of Project
/// and User, value 0x03.
/// </summary>
[Flags]
public enum PersistentScope
{
    Project = 0x01,
    User = 0x02,
    Template = 0x04,
    ProjectAndUser = Project | User
}


/// <summary>
/// Selects exactly one destination scope, unlike PersistentScope which is a bit set and also
/// includes Template.
/// </summary>
public enum PersistentScopeSelection
{
    Project = 0,
    User = 1
}


/// <summary>
/// Writes out a template data store
/// </summary>
public interface IStoreWriter
{
    /// <summary>
    /// Writing a template, not a project
    /// </summary>
    bool SavingTemplate { get; }

    /// <summary>
    /// Writer used when no named element stream is requested through CreateWriter.
    /// </summary>
    XmlWriter Default { get; }

    /// <summary>
    /// Create an xml element stream within the items block
    /// </summary>
    XmlWriter CreateWriter(string strName, PersistentScopeSelection Scope);


    /// <summary>
    /// Each Replace overload stores content under strName in the chosen scope, so the same name in
    /// Project and User scopes names two separate entries.
    /// </summary>
    void Replace(string strName, Icon ico, PersistentScopeSelection Scope);

    void Replace(string strName, Image ico, PersistentScopeSelection Scope);

    void ReplaceWaveClip(string strName, Stream ms, PersistentScopeSelection Scope);

    void Replace(string strName, XDocument xd, PersistentScopeSelection Scope);

    void RemoveImage(string strName, PersistentScopeSelection Scope);

    /// <summary>
    /// the following two are for application and user configuration files
    /// </summary>
    IItemSettingsWriter ProjectSettings { get; }

    IItemSettingsWriter UserSettings { get; }

    /// <summary>
    /// Have application configuration settings been changed in the project
    /// or template and need to be saved?
    /// </summary>
    bool SaveProjectConfiguration { get; }

    /// <summary>
    /// Have user configuration settings been changed in the project
    /// or template and need to be saved?
    /// </summary>
    bool SaveUserConfiguration { get; }
}




public interface IWebDestinations
{
    Uri BuyNowPage { get; }
    Uri ContactPage { get; }
    Uri DocumentationBasePage { get; }
    Uri DocumentationHomePage { get; }
    Uri FacebookPage { get; }
    Uri ForumPage { get; }
    Uri HomePage { get; }
    Uri NewsletterSubscriptionPage { get; }
    Uri RecommendNo { get; }
    Uri RecommendYes { get; }
    Uri RegistrationHelp { get; }
    Uri SurveyPage { get; }
    Uri VersionHistoryPage { get; }
    Uri YouTubePage { get; }

    void Add(string strName, Uri uriDestination);
    /// <summary>
    /// Find returns null when no destination is registered under strName, while Get declares a
    /// non-null Uri.
    /// </summary>
    Uri? Find(string strName);
    Uri Get(string strName);
    /// <summary>
    /// Names accepted by Find and Get, including those registered through Add.
    /// </summary>
    IEnumerable<string> Destinations { get; }
}

/*
 * License flags for connectors, one bit each, so a license can combine several with bitwise OR.
 * For example, FileSystemConnector | ExchangeConnector is 1 | 4 = 5. NotInitialized is zero, the
 * empty set, and Description attributes give display names.
 */
using System;
using System.ComponentModel;

namespace CydeTec.Model.Licensing
{
    [Flags]
    public enum Connector
    {
        [Description("Not Initialized")]
        NotInitialized = 0,
        [Description("File System Connector")]
        FileSystemConnector = 1 << 0,
        [Description("SharePoint Connector")]
        SharePointConnector = 1 << 1,
        [Description("Exchange Connector")]
        ExchangeConnector = 1 << 2,
        [Description("OpenText Connector")]
        OpenTextConnector = 1 << 3,
        [Description("Google Drive Connector")]
        GoogleDriveConnector = 1 << 4,
        [Description("Confluence Connector")]
        ConfluenceConnector = 1 << 5,
        [Description("Jira Connector")]
        JiraConnector = 1 << 6
    }
}

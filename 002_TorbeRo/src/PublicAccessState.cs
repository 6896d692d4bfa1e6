using System;
using TorbeRo.Base.Data;
using TorbeRo.Client.Security;
using TorbeRo.Explorer.Console.Properties;

/// <summary>
/// Holds the public-access state of one storage item, read from its ACL, and a status text for
/// display.
/// </summary>
public class PublicAccessState {
    private StorageItem item;
    private bool hasPublicRead;
    private bool dataLoaded;
    private string      reason = String.Empty;

    public PublicAccessState(StorageItem item) {
        SetClientItem(item);
    }

    /// <summary>
    /// Sets the flag when any Everyone or AuthenticatedUser entry grants FullControl, Read, Write,
    /// ReadACP or WriteACP. The loaded flag is set even on failure, so the
    /// status then shows the error message instead of the retrieving text.
    /// </summary>
    public void LoadPublicAccess() {
        try {
            CloudClientACL acl = GetClientItem().GetACL();
            // Cleared only after GetACL succeeds, so if fetching the ACL throws, the earlier value
            // is kept.
            SetHasPublicRead(false);

            foreach (CloudClientACE ace in acl) {
                if (ace.Principal.PrincipalType == PrincipalType.SystemEveryone 
                    || ace.Principal.PrincipalType == PrincipalType.AuthenticatedUser) {
                    if (ace.FullControl || ace.Read || ace.Write || ace.ReadACP || ace.WriteACP) {
                        SetHasPublicRead(true);
                        break;
                    }
                }
            }
        } catch (Exception ex) {
            reason = ex.Message;
        } finally {
            SetDataLoaded(true);
        }
    }

    /// <summary>
    /// Clears all five rights, FullControl included, on every Everyone and AuthenticatedUser entry
    /// of the fetched ACL and writes it back. A failure is kept as the status text and not rethrown.
    /// </summary>
    public void RevokePublicAccess() {
        try {
            CloudClientACL acl = GetClientItem().GetACL();

            foreach (CloudClientACE ace in acl) {
                if (ace.Principal.PrincipalType == PrincipalType.SystemEveryone
                   || ace.Principal.PrincipalType == PrincipalType.AuthenticatedUser) {
                    ace.FullControl   = false;
                    ace.Read          = false;
                    ace.Write         = false;
                    ace.ReadACP       = false;
                    ace.WriteACP      = false;
                }
            }
            acl.Save();

        } catch (Exception ex) {
            reason = ex.Message;
        }
    }

    public StorageItem GetClientItem() {
        return item;
    }

    private void SetClientItem(StorageItem value) {
        item = value;
    }

    public bool GetHasPublicRead() {
        return hasPublicRead;
    }

    private void SetHasPublicRead(bool value) {
        hasPublicRead = value;
    }

    public bool IsDataLoaded() {
        return dataLoaded;
    }

    public void SetDataLoaded(bool value) {
        dataLoaded = value;
    }

    public string GetItemName() {
        return GetClientItem().Name;
    }

    /// <summary>
    /// Empty while nothing has failed, because reason starts as an empty string and is set only in
    /// the catch blocks.
    /// </summary>
    public string GetStatusText() {
        if (!IsDataLoaded()) {
            return Resources.strRetrievingData;
        }

        return reason;
    }
}

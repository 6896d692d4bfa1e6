/*
 * Accepts selected storage items through a write-only property and produces plain URLs or signed
 * ones with an expiry time.
 */
using System;
using System.Collections.Generic;

public interface IUrlSource
{
    List<StorageItem> SelectedItems { set; }
    void GetUrls();
    void GetSignedUrls(DateTime expires);
}

/*
 * Adds a folder-info lookup to IWebItem, plus URL building by type and address with an optional
 * expiry.
 */
using System;
using TorbeRo.Client.IO;

public interface IWebItemUrls : IWebItem {
	WalrusFolder GetItemInfo();
	string GetUrl(UrlType urlType, string webAddress, DateTime? expires, bool temporaryRedirect, bool isAnonymous);
}

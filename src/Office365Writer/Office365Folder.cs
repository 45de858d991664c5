/*
 * Ensures a backslash-separated folder path exists under the mailbox's top-level message folder
 * and returns the deepest folder. createFolders walks the path one segment at a time, keeping the
 * folder reached so far as the parent for the next. For each segment it first tries to create the
 * folder, and when that save throws it looks for an existing child with the same name and
 * continues from it. A segment that can neither be created nor found ends the walk, and the method
 * logs the error and returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Exchange.WebServices.Data;

namespace Office365Writer
{
    class Office365Folder
    {
        /// <summary>
        ///  To create a complete path of folders
        /// </summary>
        /// <param name="p_ExchangeService">Exchange Service </param>
        /// <param name="p_FolderPath">Complete Folder Path</param>
        /// <param name="p_FolderType">Folder class</param>
        /// <returns>Requested Folder</returns>
        internal Folder createFolders(ExchangeService p_ExchangeService, string p_FolderPath, string p_FolderType)
        {
            Folder requestedFolder = null;
            Folder currRoot = null;

            try
            {
                // A null service or an empty path skips all work and returns null.
                if (p_ExchangeService != null && !string.IsNullOrEmpty(p_FolderPath))
                {
                    currRoot = Folder.Bind(p_ExchangeService, WellKnownFolderName.MsgFolderRoot);

                    // For example Inbox\Projects\Archive is handled as Inbox, then Projects under
                    // it, then Archive under that; empty segments from doubled or leading
                    // backslashes are skipped.
                    string[] strArrFoldersList = p_FolderPath.Split('\\');

                    if (strArrFoldersList != null)
                    {
                        for (int i = 0; i < strArrFoldersList.Length; i++)
                        {
                            string strName = strArrFoldersList[i];
                            try
                            {
                                if (!string.IsNullOrEmpty(strName))
                                {
                                    // Segments arrive escaped; %25 is decoded last so that %255C
                                    // becomes the literal text %5C rather than a backslash.
                                    strName = strName.Replace("%5C", "\\");
                                    strName = strName.Replace("%2F", "/");
                                    strName = strName.Replace("%25", "%");

                                    requestedFolder = new Folder(p_ExchangeService);

                                    if (!string.IsNullOrEmpty(p_FolderType))
                                    {
                                        // The folder class is applied only to folders created
                                        // here, not to existing folders found in the catch block.
                                        requestedFolder.FolderClass = p_FolderType;
                                    }
                                    requestedFolder.DisplayName = strName;
                                    requestedFolder.Save(currRoot.Id);
                                    currRoot = requestedFolder;
                                }
                            }
                            catch (Exception)
                            {
                                // Reached when saving fails, typically because a folder with that
                                // name already exists under the current parent.
                                System.Collections.Generic.List<Microsoft.Exchange.WebServices.Data.SearchFilter> searchFilterCollection = new System.Collections.Generic.List<Microsoft.Exchange.WebServices.Data.SearchFilter>();

                                searchFilterCollection.Add(new Microsoft.Exchange.WebServices.Data.SearchFilter.ContainsSubstring(
                                    Microsoft.Exchange.WebServices.Data.FolderSchema.DisplayName, strName,
                                    Microsoft.Exchange.WebServices.Data.ContainmentMode.FullString,
                                    Microsoft.Exchange.WebServices.Data.ComparisonMode.IgnoreCase));

                                Microsoft.Exchange.WebServices.Data.SearchFilter searchFilter
                                  = new Microsoft.Exchange.WebServices.Data.SearchFilter.SearchFilterCollection(Microsoft.Exchange.WebServices.Data.LogicalOperator.Or,
                                      searchFilterCollection.ToArray());

                                // Only the first 10 direct children whose names contain the
                                // segment are returned; the loop below keeps the one whose name
                                // equals it, ignoring case.
                                Microsoft.Exchange.WebServices.Data.FindFoldersResults findFolderResults = p_ExchangeService.FindFolders(currRoot.Id, searchFilter,
                                  new Microsoft.Exchange.WebServices.Data.FolderView(10));

                                if (findFolderResults != null && findFolderResults.Folders != null && findFolderResults.Folders.Count > 0)
                                {
                                    foreach (Microsoft.Exchange.WebServices.Data.Folder folder in findFolderResults.Folders)
                                    {
                                        try
                                        {
                                            if (folder != null && !string.IsNullOrEmpty(folder.DisplayName) && folder.DisplayName.ToUpper() == strName.ToUpper())
                                            {
                                                requestedFolder = folder;
                                                currRoot = folder;
                                                break;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }
                                // If no match was found, requestedFolder is still the unsaved new
                                // folder and differs from currRoot, so the original exception is
                                // rethrown to the outer handler.
                                if (requestedFolder != currRoot)
                                {
                                    throw;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.logError("Office365Writer Office365Folder Class createFolders() :", ex);
                return null;
            }

            // With a path made only of backslashes no segment is processed, and the top-level
            // message folder itself is returned.
            return currRoot;
        }
    }
}

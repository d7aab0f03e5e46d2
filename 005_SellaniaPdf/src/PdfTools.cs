/*
 * Reads PDFs with iTextSharp to add, strip, list and extract embedded file attachments and to copy
 * the document info entries. Each public method opens its own PdfReader on a file path and closes
 * it before returning, so no state is shared between calls. Writing methods pass that reader to a
 * PdfStamper that writes a new destination file. Names returned by ListEmbeddedFileNames and names
 * matched by GetEmbeddedFileData both go through ReplacePathSeparator.
 */
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.IO;

namespace Sellania.Pdf
{
    public static class PdfTools
    {
        /// <summary>
        /// Convenience wrapper that sends a one-element array to AddEmbeddedFiles.
        /// </summary>
        public static void AddEmbeddedFile(string sourcePdfFileName, string embeddedFileName, string destPdfFileName)
        {
            AddEmbeddedFiles(sourcePdfFileName, new string[] { embeddedFileName }, destPdfFileName);
        }

        /// <summary>
        /// Copies the source PDF to the destination and attaches each existing file. A null array
        /// attaches nothing, but the copy is still written.
        /// </summary>
        public static void AddEmbeddedFiles(string sourcePdfFileName, string[] embeddedFileNames, string destPdfFileName)
        {
            PdfReader reader = new PdfReader(sourcePdfFileName);
            if (reader != null)
            {
                // The port's PdfStamper.Close() leaves the output stream open; the using disposes it.
                using FileStream output = File.Create(destPdfFileName);
                PdfStamper stamper = new PdfStamper(reader,
                                                            output);
                if (stamper != null)
                {
                    // A null array gives a length of zero, so the loop is skipped and the PDF is
                    // copied unchanged.
                    int len = embeddedFileNames == null ? 0 : embeddedFileNames.Length;
                    for (int fileCount = 0;
                            fileCount < len;
                            ++fileCount)
                    {
                        // Null entries and paths that do not exist are skipped silently rather
                        // than failing the whole call.
                        if (embeddedFileNames[fileCount] != null)
                        {
                            FileInfo fileInfo = new FileInfo(embeddedFileNames[fileCount]);
                            if (fileInfo.Exists)
                            {
                                byte[] bytes = File.ReadAllBytes(fileInfo.FullName);
                                // The full path is stored in the file specification and the bare
                                // file name is used as its display name. The final true argument
                                // requests compression of the stored bytes.
                                PdfFileSpecification fs = PdfFileSpecification.FileEmbedded(stamper.Writer,
                                        fileInfo.FullName,
                                        fileInfo.Name,
                                        bytes,
                                        true);
                                // The bare file name also becomes the attachment's description.
                                stamper.AddFileAttachment(fileInfo.Name, fs);
                            }
                        }
                    }
                    // The stamper must be closed before the reader, because closing the stamper is
                    // what writes the output from the reader's content.
                    stamper.Close();
                }

                reader.Close();
            }
        }

        /// <summary>
        /// Deletes the EmbeddedFiles entry from the catalog's Names dictionary and writes the
        /// result. If the catalog has no Names dictionary, no destination file is created at all.
        /// </summary>
        public static void RemoveEmbeddedFiles(string sourcePdfFileName, string destPdfFileName)
        {
            PdfReader reader = new PdfReader(sourcePdfFileName);
            if (reader != null)
            {
                PdfDictionary catalog = reader.Catalog;
                if (catalog != null)
                {
                    PdfDictionary names = catalog.GetAsDict(PdfName.Names);
                    if (names != null)
                    {
                        // The removal is done on the reader's in-memory catalog before the stamper
                        // is created, so the stamper writes the catalog without the attachment
                        // tree.
                        names.Remove(PdfName.Embeddedfiles);

                        using FileStream output = File.Create(destPdfFileName);
                        PdfStamper stamper = new PdfStamper(reader,
                                                            output);
                        if (stamper != null)
                        {
                            stamper.Close();
                        }
                    }
                }

                reader.Close();
            }
        }

        /// <summary>
        /// Returns an empty array when there is no Names dictionary, no EmbeddedFiles entry or no
        /// flat Names array on that node.
        /// </summary>
        public static string[] ListEmbeddedFileNames(string pdfFileName)
        {
            string[] embeddedFiles = new string[0];
            PdfReader reader = new PdfReader(pdfFileName);
            if (reader != null)
            {
                PdfDictionary catalog = reader.Catalog;
                if (catalog != null)
                {
                    PdfDictionary names = catalog.GetAsDict(PdfName.Names);
                    if (names != null)
                    {
                        PdfDictionary ef = names.GetAsDict(PdfName.Embeddedfiles);
                        if (ef != null)
                        {
                            // The Names array alternates between a name string and a file
                            // specification. A node that holds only Kids has no such array here,
                            // so it yields an empty result.
                            PdfArray kids = ef.GetAsArray(PdfName.Names);
                            if (kids != null)
                            {
                                // For example, an array of 6 entries gives 3 names, taken from
                                // indices 0, 2 and 4.
                                int size = kids.Size / 2;
                                embeddedFiles = new string[size];

                                for (int i = 0; i < size; i++)
                                {
                                    embeddedFiles[i] = ReplacePathSeparator(kids[2 * i].ToString());
                                }
                            }
                        }
                    }
                }

                reader.Close();
            }

            return embeddedFiles;
        }

        /// <summary>
        /// Returns null when the attachment is not found, otherwise a MemoryStream over the
        /// extracted bytes.
        /// </summary>
        public static Stream GetEmbeddedFileStream(string pdfFileName, string embeddedFileName)
        {
            byte[] bytes = GetEmbeddedFileData(pdfFileName, embeddedFileName);
            if (bytes == null)
            {
                return null;
            }

            return new MemoryStream(bytes);
        }

        /// <summary>
        /// Finds the first file specification whose string under one of its EF keys matches
        /// embeddedFileName after separator replacement, and returns that stream's decoded bytes,
        /// or null.
        /// </summary>
        public static byte[] GetEmbeddedFileData(string pdfFileName, string embeddedFileName)
        {
            byte[] bytes = null;
            PdfReader reader = new PdfReader(pdfFileName);
            if (reader != null)
            {
                PdfDictionary catalog = reader.Catalog;
                if (catalog != null)
                {
                    PdfDictionary names = catalog.GetAsDict(PdfName.Names);
                    if (names != null)
                    {
                        PdfDictionary ef = names.GetAsDict(PdfName.Embeddedfiles);
                        if (ef != null)
                        {
                            PdfArray kids = ef.GetAsArray(PdfName.Names);
                            if (kids != null)
                            {
                                int size = kids.Size;
                                for (int i = 0; i < size; i++)
                                {
                                    // Together with the loop's i++, this steps i through 1, 3, 5
                                    // and so on, which are the file specification dictionaries
                                    // that follow each name string.
                                    ++i; // filename
                                    PdfDictionary filespec = kids.GetAsDict(i);

                                    PdfDictionary refs = filespec.GetAsDict(PdfName.EF);
                                    // Each EF key (such as F or UF) is looked up as a string in
                                    // the file specification itself, so the comparison uses that
                                    // file specification's file name rather than the name-tree
                                    // key.
                                    foreach (PdfName key in refs.Keys)
                                    {
                                        if (ReplacePathSeparator(filespec.GetAsString(key).ToString()) == embeddedFileName)
                                        {
                                            bytes = PdfReader.GetStreamBytes((PrStream)PdfReader.GetPdfObject(refs.GetAsIndirectObject(key)));
                                            break;
                                        }
                                    }

                                    if (bytes != null)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                reader.Close();
            }

            return bytes;
        }

        /// <summary>
        /// Copies the reader's info entries into a new dictionary. The result is empty when the PDF
        /// has no info.
        /// </summary>
        public static Dictionary<string, string> GetInfoDictionary(string pdfFileName)
        {
            Dictionary<string, string> properties = new Dictionary<string, string>();
            PdfReader reader = new PdfReader(pdfFileName);
            if (reader != null)
            {
                IDictionary<string, string> info = reader.Info;
                if (info != null)
                {
                    foreach (KeyValuePair<string, string> entry in info)
                    {
                        properties.Add(entry.Key, entry.Value);
                    }
                }

                reader.Close();
            }

            return properties;
        }

        #region Private methods
        /// <summary>
        /// Replaces slashes, backslashes and colons with underscores. For example,
        /// "dir/sub\a:b.txt" becomes "dir_sub_a_b.txt".
        /// </summary>
        private static string ReplacePathSeparator(string s)
        {
            return s.Replace('/', '_').Replace('\\', '_').Replace(':', '_');
        }
        #endregion
    }
}

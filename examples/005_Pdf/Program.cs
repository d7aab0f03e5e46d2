using System;
using System.IO;
using Sellania.Pdf;

// Attaches a file to a PDF, writes the copy beside it as <name>.attached.pdf and prints the
// copy's attachments and document properties.
// Usage: mono PdfExample.exe document.pdf file-to-attach
class Program
{
    static void Main(string[] args)
    {
        string dest = Path.ChangeExtension(args[0], ".attached.pdf");
        PdfTools.AddEmbeddedFile(args[0], args[1], dest);

        Console.WriteLine("Written: " + dest);
        foreach (string name in PdfTools.ListEmbeddedFileNames(dest))
        {
            Console.WriteLine("Attachment: " + name + " (" + PdfTools.GetEmbeddedFileData(dest, name).Length + " bytes)");
        }
        foreach (var entry in PdfTools.GetInfoDictionary(dest))
        {
            Console.WriteLine(entry.Key + ": " + entry.Value);
        }
    }
}

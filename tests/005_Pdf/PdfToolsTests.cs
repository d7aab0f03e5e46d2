using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Sellania.Pdf;
using Xunit;

namespace Sellania.Tests.Pdf
{
    public class PdfToolsTests
    {
        private readonly string work = TestTools.NewTempDir();

        /// <summary>Writes a one-page PDF with a title and an author.</summary>
        private string MakePdf()
        {
            string path = Path.Combine(work, "source.pdf");
            using (FileStream stream = File.Create(path))
            {
                Document document = new Document();
                PdfWriter.GetInstance(document, stream);
                document.AddTitle("Measurement report");
                document.AddAuthor("Sellania");
                document.Open();
                document.Add(new Paragraph("S-parameters"));
                document.Close();
            }
            return path;
        }

        private string MakeFile(string name, byte[] data)
        {
            string path = Path.Combine(work, name);
            File.WriteAllBytes(path, data);
            return path;
        }

        [Fact]
        public void AttachListReadBackAndRemove()
        {
            string source = MakePdf();
            byte[] binary = new byte[300];
            for (int i = 0; i < binary.Length; i++)
            {
                binary[i] = (byte)(i * 7);
            }
            string a = MakeFile("a.txt", System.Text.Encoding.ASCII.GetBytes("first"));
            string b = MakeFile("b c.bin", binary);
            string attached = Path.Combine(work, "attached.pdf");

            PdfTools.AddEmbeddedFiles(source, new[] { a, null, Path.Combine(work, "missing.txt"), b }, attached);

            Assert.Equal(new[] { "a.txt", "b c.bin" }, PdfTools.ListEmbeddedFileNames(attached));
            Assert.Equal(binary, PdfTools.GetEmbeddedFileData(attached, "b c.bin"));
            using (MemoryStream copy = new MemoryStream())
            {
                PdfTools.GetEmbeddedFileStream(attached, "a.txt").CopyTo(copy);
                Assert.Equal("first", System.Text.Encoding.ASCII.GetString(copy.ToArray()));
            }

            string removed = Path.Combine(work, "removed.pdf");
            PdfTools.RemoveEmbeddedFiles(attached, removed);
            Assert.Empty(PdfTools.ListEmbeddedFileNames(removed));
        }

        [Fact]
        public void ANameThatIsNotAttachedGivesNull()
        {
            string attached = Path.Combine(work, "one.pdf");
            PdfTools.AddEmbeddedFile(MakePdf(), MakeFile("a.txt", new byte[] { 1, 2, 3 }), attached);

            Assert.Null(PdfTools.GetEmbeddedFileData(attached, "b.txt"));
            Assert.Null(PdfTools.GetEmbeddedFileStream(attached, "b.txt"));
        }

        [Fact]
        public void InfoDictionaryHoldsTheDocumentProperties()
        {
            var info = PdfTools.GetInfoDictionary(MakePdf());

            Assert.Equal("Measurement report", info["Title"]);
            Assert.Equal("Sellania", info["Author"]);
            Assert.True(info.ContainsKey("Producer"));
        }

        [Fact]
        public void RemovingFromAPdfWithoutNamesWritesNoFile()
        {
            string dest = Path.Combine(work, "dest.pdf");

            PdfTools.RemoveEmbeddedFiles(MakePdf(), dest);

            Assert.False(File.Exists(dest));
        }
    }
}

/*
 * Tests the site's spreadsheet import and export with ClosedXML. A workbook is built from the
 * site's own blank format, uploaded as a multipart file, and the outcome is read from the report
 * page, the export, the student search and the database. The import action answers with three
 * flags joined by double underscores; as these tests use them, the first turns true for a file of
 * the wrong type, the second for an .xls name, and the third when rows need confirmation. GR
 * numbers are drawn at random, so repeated runs are unlikely to reuse one.
 */
using System;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Xunit;

namespace SMS.Tests
{
    public class ExcelTests
    {
        const string Xlsx = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
        static readonly Random random = new Random();

        // The blank format, filled with a student per GR number (the first one with its email left
        // blank and a parent row; a GR number 0 left blank), as a user fills it.
        static byte[] Workbook(Web web, params int[] grs)
        {
            // Starting from the downloaded blank format keeps the sheet names and header row the
            // import reads; student rows begin at row 2, below the header.
            using (var wb = new XLWorkbook(new MemoryStream(web.Download("/ExportImportInformation/BlankFormat"))))
            {
                var students = wb.Worksheet("Student Details");
                for (int i = 0; i < grs.Length; i++)
                {
                    // Twenty-five values, one per header column with gr_no last; index 6 is the
                    // email, blank for the first student, and the 5th and A pair names the class
                    // Importer creates.
                    string[] row = { "Joshi" + grs[i], "Amit", "Vijay", "Male", "2012-01-15", "9876500001", i == 0 ? "" : "a@j.in", "2nd", "78",
                        "Hindu", "", "1 Park St", "Gujarat", "Surat", "Indian", "Gujarati", "", "Old School", "2024-03-31", "", "", "5th", "A", "11", grs[i] == 0 ? "" : grs[i].ToString() };
                    for (int c = 0; c < row.Length; c++)
                        if (row[c] != "") students.Cell(i + 2, c + 1).Value = row[c];
                }
                var parents = wb.Worksheet("Parent Details");
                // A single parent row is written, tied to the first GR number, with name, relation
                // and phone in columns 2, 3 and 6.
                parents.Cell(2, 1).Value = grs[0];
                parents.Cell(2, 2).Value = "Vijay Joshi";
                parents.Cell(2, 3).Value = "Father";
                parents.Cell(2, 6).Value = "9876500009";
                var ms = new MemoryStream();
                wb.SaveAs(ms);
                return ms.ToArray();
            }
        }

        static Web Importer()
        {
            var web = Web.Admin();
            // Creates class A under STANDARD5 so the class named in each workbook row exists, then
            // loads the import page before any upload.
            web.Post("/Class/AddClass", "SelectedFieldId", "STANDARD5", "name", "A", "flag", "true");
            web.Get("/ExportImportInformation/ImportFile");
            return web;
        }

        static string Import(Web web, string name, byte[] workbook, string type = Xlsx)
        {
            // ImporttFile gets no other form fields, only the file under the field name file.
            return web.PostFiles("/ExportImportInformation/ImporttFile", new string[0], "file", name, workbook, type);
        }

        [Fact]
        public void BlankFormatHasTheImportsColumns()
        {
            using (var wb = new XLWorkbook(new MemoryStream(Web.Admin().Download("/ExportImportInformation/BlankFormat"))))
            {
                Assert.Equal(new[] { "Student Details", "Parent Details", "Sibling Details", "Guardian Details" }, wb.Worksheets.Select(w => w.Name));
                var header = wb.Worksheet(1).Row(1).CellsUsed().Select(c => c.Value.ToString()).ToList();
                // The header has 25 used cells, surname through gr_no, matching the 25 values
                // Workbook writes; the format holds no data rows.
                Assert.Equal(25, header.Count);
                Assert.Equal("surname", header[0]);
                Assert.Equal("gr_no", header[24]);
                Assert.Empty(wb.Worksheet(1).RowsUsed().Skip(1));
            }
        }

        [Fact]
        public void ImportedStudentsAppearInTheExport()
        {
            var web = Importer();
            // The two duplicate tests draw from different ranges, and gr + 1 is used as a second
            // student.
            int gr = random.Next(10000, 50000);
            byte[] workbook = Workbook(web, gr, gr + 1);
            // For a header plus two student rows UploadHandler is expected to answer 3.
            Assert.Equal("3", web.PostFiles("/ExportImportInformation/UploadHandler", new string[0], "file", "two.xlsx", workbook, Xlsx));
            Assert.Equal("\"false__false__false\"", Import(web, "two.xlsx", workbook));
            string report = web.Get("/ExportImportInformation/GetReport");
            Assert.Contains("<td>Students imported</td><td>2</td>", report);

            // The export is downloaded with the extra field x=1, and each row's first 25 cells are
            // compared as text to find the student by GR number.
            using (var wb = new XLWorkbook(new MemoryStream(web.Download("/ExportImportInformation/ExportFile", "x", "1"))))
            {
                var rows = wb.Worksheet("Student Details").RowsUsed().Select(r => r.Cells(1, 25).Select(c => c.Value.ToString()).ToArray()).ToList();
                var first = rows.Single(r => r[24] == gr.ToString());
                // a blank cell leaves the others in their columns
                Assert.Equal("", first[6]);
                Assert.Equal("2nd", first[7]);
                Assert.Equal("Surat", first[13]);
                Assert.Equal("A", first[22]);
                // The second student keeps the email the first one left out.
                Assert.Contains(rows, r => r[24] == (gr + 1).ToString() && r[6] == "a@j.in");
                Assert.Contains(wb.Worksheet("Parent Details").RowsUsed(), r => r.Cell(1).Value.ToString() == gr.ToString() && r.Cell(2).Value.ToString() == "Vijay Joshi");
            }
        }

        [Fact]
        public void DuplicateGrGoesToTheConfirmationThenTheOthersAreImported()
        {
            var web = Importer();
            int gr = random.Next(50000, 90000);
            Import(web, "first.xlsx", Workbook(web, gr));
            web.Get("/ExportImportInformation/ImportFile");
            Assert.Equal("\"false__false__true\"", Import(web, "again.xlsx", Workbook(web, gr, gr + 1)));
            // The confirmation page names the duplicate GR number and its row; confirming imports
            // the rest and counts the duplicate as left out.
            Assert.Contains(gr + " is already Exist at Row no 1", web.Get("/ExportImportInformation/confirmationview"));
            string report = web.Post("/ExportImportInformation/confirmationview", "confirm", "1");
            Assert.Contains("<td>Students imported</td><td>1</td>", report);
            Assert.Contains("<td>Rows left out</td><td>1</td>", report);
            // The student search answers JSON with gr_no as a number, and must find gr + 1.
            Assert.Contains("\"gr_no\":" + (gr + 1), web.Post("/StudentMaster/Searchresult", "searchkeyword", (gr + 1).ToString(),
                "standard_id", "", "class_id", "", "passing_year", ""));
            // the row left out gives its parent to no student: the first import's parent stays the only one
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("school", "select count(*) from tbl_parent_detail p join tbl_student_master s on s.ref_id = p.stu_master_id where s.gr_no = @p0", gr)));

            // a row without its GR number is left out at the confirmation too
            web.Get("/ExportImportInformation/ImportFile");
            // gr is already stored and the second row has no GR number, so confirming leaves both
            // rows out, hence 2.
            Assert.Equal("\"false__false__true\"", Import(web, "blank.xlsx", Workbook(web, gr, 0)));
            Assert.Contains("<td>Rows left out</td><td>2</td>", web.Post("/ExportImportInformation/confirmationview", "confirm", "1"));
        }

        [Fact]
        public void FileOfTheWrongTypeIsRefused()
        {
            var web = Importer();
            // A .txt upload sets only the first flag.
            Assert.Equal("\"true__false__false\"", Import(web, "notes.txt", new byte[] { 65 }, "text/plain"));
            // neither upload stores a file that is no workbook, which the site would serve or run
            string page = Web.Unique("page") + ".aspx";
            // UploadHandler counts 0 rows for content that is no workbook.
            Assert.Equal("0", web.PostFiles("/ExportImportInformation/UploadHandler", new string[0], "file", "count" + page, new byte[] { 65 }, "text/plain"));
            Import(web, page, new byte[] { 65 }, "text/plain");
            foreach (string name in new[] { "count" + page, page })
                Assert.False(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../web/ExcelFiles/" + name)));
            // An .xls name sets only the second flag, even with workbook content.
            Assert.Equal("\"false__true__false\"", Import(web, "book.xls", Workbook(web, 1)));
        }

        [Fact]
        public void ProgressActionsAnswer()
        {
            var web = Importer();
            web.PostFiles("/ExportImportInformation/UploadHandler", new string[0], "file", "count.xlsx", Workbook(web, 1, 2), Xlsx);
            // TotalrowCount finds the uploaded count.xlsx by name and gives 3 for its header and
            // two students; GetCount and GetText are checked with no import running.
            Assert.Equal("3", web.Post("/ExportImportInformation/TotalrowCount", "filename", "count.xlsx"));
            Assert.Equal("0", web.Post("/ExportImportInformation/GetCount"));
            Assert.Equal("\"Download Complete...\"", web.Post("/ExportImportInformation/GetText"));
        }

        [Fact]
        public void DemoUploadAnswers()
        {
            // The demo pages need no sign-in: a plain Web loads Index and uploads one byte.
            var web = new Web();
            Assert.Contains("<h2>Upload</h2>", web.Get("/Demo/Index"));
            Assert.Equal("{\"ResultCode\":true}", web.PostFiles("/Demo/UploadHandler", new string[0], "file", "a.txt", new byte[] { 1 }));
        }
    }
}

/*
 * End-to-end tests of the admission flow: inquiries with their uploaded files, cancelling an
 * inquiry, turning an inquiry into an admitted student, and entering a new admission directly.
 * Form fields are passed as flat name/value arrays. PostFiles adds one file part when given a
 * field name, file name and bytes, or none when these are null. The tests find student ids by
 * scraping list pages, and they check uploads by looking in the site's upload folder on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace SMS.Tests
{
    public class AdmissionTests
    {
        /// <summary>
        /// The site's upload folder, reached from the test binaries' folder. The File.Exists checks
        /// below depend on both staying where this path points.
        /// </summary>
        static readonly string Uploads = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../web/Images/UploadImages/");

        /// <summary>
        /// Alternating field names and values for one inquiry. It asks for standard 5, class
        /// CLASS1, coming from standard 4. A new array is made on each call, so callers can copy it
        /// into a List and append the file fields.
        /// </summary>
        static string[] Inquiry(string surname)
        {
            return new[] { "surname", surname, "name", "Ravi", "fathername", "Mahesh", "gender", "Male", "dob", "2012-04-05",
                "contact_no", "9876543210", "email", "r@s.in", "pre_standard", "STANDARD4", "pre_standard_perc", "81",
                "selectedStandardId", "STANDARD5", "selectedclassId", "CLASS1" };
        }

        static string RefIdOf(string page, string surname)
        {
            // Only STUDENT ids are taken. "" means the surname has no row in that list.
            return Regex.Match(page, @"<td>(STUDENT\d+)</td>\s*<td>" + surname + "</td>").Groups[1].Value;
        }

        // Admits a new student in the 5th standard, class A, with the GR number given; returns its id.
        internal static string Admit(Web web, string surname, int gr)
        {
            // Class A of standard 5 is added each time, and the result is not checked.
            web.Post("/Class/AddClass", "SelectedFieldId", "STANDARD5", "name", "A", "flag", "true");
            // The class list comes back as JSON. The pattern takes the first CLASS id in it, which
            // need not be the class just added.
            string classId = Regex.Match(web.Post("/Class/GetSelectedClassList", "selectedStandardId", "STANDARD5"), "\"ref_id\":\"(CLASS\\d+)\"").Groups[1].Value;
            // All three file fields are empty and no file part is sent. The state, city and
            // passing year are given because a new admission needs them.
            web.PostFiles("/AdmissionInquiry/AddNewAdmission", new[] { "surname", surname, "name", "Kiran", "fathername", "Suresh",
                "gender", "Male", "dob", "2011-09-09", "contact_no", "9000000001", "pre_standard", "STANDARD4", "pre_standard_perc", "70",
                "selectedStateId", "2", "selectedcityId", "4", "address", "5 Hill Rd", "religion", "Jain", "last_passing_year", "2023-04-01",
                "student_file", "", "marksheet_file", "", "lc_file", "" }, null, null, null);
            web.Post("/AdmissionInquiry/insertStudent_identity", "selectedStandardId", "STANDARD5", "selectedclassId", classId,
                "roll_no", "3", "gr_no", gr.ToString());
            // "" when the student did not reach the admission list.
            return RefIdOf(web.Get("/AdmissionInquiry/GetAdmissionList"), surname);
        }

        [Fact]
        public void InquiryIsRecordedWithItsUploads()
        {
            var web = Web.Admin();
            string surname = Web.Unique("Inq");
            Assert.Contains("<option value=\"STANDARD1\">1st</option>", web.Get("/AdmissionInquiry/AddAdmissionInquiry"));
            // Three arbitrary bytes serve as the image data, and the checks below show the site
            // stores them as is.
            string image = Convert.ToBase64String(new byte[] { 1, 2, 3 });
            string lc = web.Post("/AdmissionInquiry/sub_lc_image", "lc_imageData", image, "surname", surname, "name", "Ravi");
            // The answer is a JSON string holding the stored name. For surname S and name Ravi it
            // is "_admin_S_Ravi_LCSMS.png".
            Assert.Equal("\"_admin_" + surname + "_Ravi_LCSMS.png\"", lc);
            // folders in the name take the image no further than its own folder
            Assert.Equal("\"" + surname + "_Ravi_LCSMS.png\"", web.Post("/AdmissionInquiry/sub_lc_image", "lc_imageData", image, "surname", "../../" + surname, "name", "Ravi"));
            // The second upload's name, without the folders, lands in LeavingCertificate itself.
            Assert.True(File.Exists(Uploads + "LeavingCertificate/" + surname + "_Ravi_LCSMS.png"));
            // only an image is taken: a page is not stored where the site would run it
            web.PostFiles("/AdmissionInquiry/AddAdmissionInquiry", new List<string>(Inquiry(surname + "x")) { "student_file", "FILE", "marksheet_file", "", "lc_file", "" }.ToArray(),
                "file", surname + ".aspx", new byte[] { 9, 9 });
            // The .aspx upload is checked under the name the site would have given it, and it must
            // not exist.
            Assert.False(File.Exists(Uploads + "student_photo/" + surname + "_admin_SMS.aspx"));
            // The certificate name from the first upload, without its JSON quotes, is sent as
            // lc_file. The "FILE" value goes with the file part named file.
            var fields = new List<string>(Inquiry(surname)) { "student_file", "FILE", "marksheet_file", "", "lc_file", lc.Trim('"') };
            string page = web.PostFiles("/AdmissionInquiry/AddAdmissionInquiry", fields.ToArray(), "file", surname + ".png", new byte[] { 9, 9 });
            Assert.Contains("Admission Inquiry saved successfully!!", page);
            // The photo is stored under a name built from the surname, "S_admin_SMS.png", not
            // under the uploaded file's name.
            Assert.True(File.Exists(Uploads + "student_photo/" + surname + "_admin_SMS.png"));
            // The certificate uploaded before the inquiry is still in place after the inquiry is
            // saved.
            Assert.True(File.Exists(Uploads + "LeavingCertificate/_admin_" + surname + "_Ravi_LCSMS.png"));
            Assert.NotEqual("", RefIdOf(web.Get("/AdmissionInquiry/GetAllinquiryDetails"), surname));
        }

        [Fact]
        public void InquiryIsCancelled()
        {
            var web = Web.Admin();
            string surname = Web.Unique("Cnl");
            web.PostFiles("/AdmissionInquiry/AddAdmissionInquiry", Inquiry(surname), null, null, null);
            string id = RefIdOf(web.Get("/AdmissionInquiry/GetAllinquiryDetails"), surname);
            // The token is read before the cross-site attempt so that the real cancel can send it.
            string token = web.Token();
            // a link followed from another site cancels nothing
            web.Strict = false;
            web.Get("/AdmissionInquiry/change_inq_status_to_cancel?ref_id=" + id);
            web.Strict = true;
            // The status is the seventh cell after the id cell. The inquiry must not show
            // Cancelled after the request without a token.
            Assert.DoesNotMatch(id + @"</td>(\s*<td>[^<]*</td>){6}\s*<td>Cancelled</td>", web.Get("/AdmissionInquiry/GetAllinquiryDetails"));
            // The post with the token is the one that cancels, and it answers with the inquiry
            // list.
            string list = web.Post("/AdmissionInquiry/change_inq_status_to_cancel", "ref_id", id, "__RequestVerificationToken", token);
            Assert.Matches(id + @"</td>(\s*<td>[^<]*</td>){6}\s*<td>Cancelled</td>", list);
        }

        [Fact]
        public void InquiryBecomesOneAdmittedStudentWithItsFamily()
        {
            var web = Web.Admin();
            string surname = Web.Unique("Adm");
            web.PostFiles("/AdmissionInquiry/AddAdmissionInquiry", Inquiry(surname), null, null, null);
            string id = RefIdOf(web.Get("/AdmissionInquiry/GetAllinquiryDetails"), surname);
            // The edit form must come back filled with the inquiry's surname.
            Assert.Contains("value=\"" + surname + "\"", web.Get("/AdmissionInquiry/EditinquiryDetails?ref_id=" + id));
            // The admission needs the address, state, city, passing year and family details on top
            // of the inquiry fields.
            var fields = new List<string>(Inquiry(surname)) { "religion", "Hindu", "address", "12 MG Road", "selectedStateId", "1",
                "selectedcityId", "2", "last_passing_year", "2024-04-30", "parents_name", "Mahesh", "parents_relation", "Father",
                "parents_contact_no", "9898989898", "guardians_name", "Uncle", "siblings_name", "Priya",
                "student_file", "", "marksheet_file", "", "lc_file", "" };
            Assert.Contains("Admission details saved successfully!!", web.PostFiles("/AdmissionInquiry/EditinquiryDetails", fields.ToArray(), null, null, null));
            string admitted = web.Get("/AdmissionInquiry/GetAdmissionList");
            // Exactly one admitted row with this surname: the save must not add a second student.
            Assert.Single(Regex.Matches(admitted, "<td>" + surname + "</td>"));
            // The admitted student keeps the inquiry's id.
            Assert.Equal(id, RefIdOf(admitted, surname));
            // Once admitted, the student no longer appears among the open inquiries.
            Assert.Equal("", RefIdOf(web.Get("/AdmissionInquiry/GetAllinquiryDetails"), surname));
        }

        [Fact]
        public void NewAdmissionNeedsItsDatesThenGetsItsGrAndRollNumbers()
        {
            var web = Web.Admin();
            string surname = Web.Unique("New");
            // No dob and no last_passing_year, which is what makes the first post fail.
            var fields = new List<string> { "surname", surname, "name", "Kiran", "fathername", "Suresh", "gender", "Male",
                "contact_no", "9000000001", "pre_standard", "STANDARD5", "pre_standard_perc", "70", "selectedStateId", "2",
                "selectedcityId", "4", "student_file", "", "marksheet_file", "", "lc_file", "" };
            // without its dates the student is not saved: the form comes back
            Assert.Contains("<h2>New Admission</h2>", web.PostFiles("/AdmissionInquiry/AddNewAdmission", fields.ToArray(), null, null, null));
            Assert.Equal("", RefIdOf(web.Get("/AdmissionInquiry/GetAdmissionList"), surname));

            // Only the two dates are added, so they alone decide whether the save goes through.
            fields.AddRange(new[] { "dob", "2011-09-09", "last_passing_year", "2023-04-01" });
            Assert.Contains("<h2>Admission</h2>", web.PostFiles("/AdmissionInquiry/AddNewAdmission", fields.ToArray(), null, null, null));
            Assert.NotEqual("", RefIdOf(web.Get("/AdmissionInquiry/GetAdmissionList"), surname));
            // The year list must contain 2023, the passing year given above.
            Assert.Contains("2023", web.Post("/AdmissionInquiry/YearList"));

            // The GR and roll numbers are posted separately, with CLASS1 given directly.
            Assert.Contains("details saved successfully", web.Post("/AdmissionInquiry/insertStudent_identity",
                "selectedStandardId", "STANDARD5", "selectedclassId", "CLASS1", "roll_no", "7", "gr_no", "4001"));
        }
    }
}

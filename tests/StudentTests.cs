/*
 * Integration tests for the student pages of the school-management program, each driving a
 * signed-in administrator session through `Web`. Each test first admits a fresh student with a
 * unique surname and a random GR number through `AdmissionTests.Admit`, then uses the returned id
 * as `ref_id`. Posts that change data carry the anti-forgery token read from the last fetched
 * page. That token comes from `Web.Token`, which only reads the page the session last loaded, so
 * every test fetches a form page before the post that needs it.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace SMS.Tests
{
    public class StudentTests
    {
        /// <summary>
        /// Static, so every test in the class draws its five-digit GR numbers (10000 to 99999) from
        /// the same generator.
        /// </summary>
        static readonly Random random = new Random();

        [Fact]
        public void StudentIsFoundByNameAndByStandardAndYear()
        {
            var web = Web.Admin();
            // `Unique` appends the clock ticks modulo 100000000 (up to eight digits) to the
            // prefix. This gives each run a surname that earlier runs' students do not share.
            string surname = Web.Unique("Find");
            string id = AdmissionTests.Admit(web, surname, random.Next(10000, 99999));
            Assert.Contains("<option value=\"STANDARD5\">5th</option>", web.Get("/StudentMaster/Index"));
            // The keyword is sent in lower case while the stored surname keeps its capital. This
            // checks that the name search does not depend on case, with every other filter left
            // empty.
            Assert.Contains("\"ref_id\":\"" + id + "\"", web.Post("/StudentMaster/Searchresult", "searchkeyword", surname.ToLower(),
                "standard_id", "", "class_id", "", "passing_year", ""));
            // Together with the next assertion, this requires the admitted student to sit in
            // STANDARD5 with passing year 2023. Filtering by 2020 must leave the student out.
            Assert.Contains("\"ref_id\":\"" + id + "\"", web.Post("/StudentMaster/Searchresult", "searchkeyword", "",
                "standard_id", "STANDARD5", "class_id", "", "passing_year", "2023"));
            Assert.DoesNotContain("\"ref_id\":\"" + id + "\"", web.Post("/StudentMaster/Searchresult", "searchkeyword", "",
                "standard_id", "STANDARD5", "class_id", "", "passing_year", "2020"));
        }

        [Fact]
        public void FamilyAndMedicalRecordsAreAddedChangedAndShown()
        {
            var web = Web.Admin();
            string id = AdmissionTests.Admit(web, Web.Unique("Fam"), random.Next(10000, 99999));
            // Loads a page holding the anti-forgery field so that `Token` can read it. The single
            // token is then reused for every post below, even though each post replaces the last
            // page.
            web.Get("/StudentMaster/GetStudentInfo?ref_id=" + id);
            string token = web.Token();
            Assert.Contains("Parent Detail saved Successfully!!", web.Post("/StudentMaster/add_parent_detail", "ref_id", id,
                "name", "Suresh", "relation", "Father", "qualification", "BCom", "profession", "Trader", "con_no", "9811111111", "__RequestVerificationToken", token));
            Assert.Contains("Guardian Detail saved", web.Post("/StudentMaster/add_guardian_detail", "ref_id", id,
                "name", "Anil", "relation", "Uncle", "qualification", "BA", "profession", "Clerk", "con_no", "", "__RequestVerificationToken", token));
            Assert.Contains("Sibling Detail saved", web.Post("/StudentMaster/add_sibling_detail", "ref_id", id,
                "name", "Neha", "relation", "Sister", "school", "DPS", "standard", "3rd", "__RequestVerificationToken", token));
            Assert.Contains("Medical Detail saved", web.Post("/StudentMaster/add_medical_detail", "ref_id", id, "gr_no", "1", "height", "140", "weight", "35",
                "blood_group", "B+", "body_weakness", "no", "weakness_description", "", "remark", "fit", "report_date", "2025-06-01", "__RequestVerificationToken", token));
            // a medical record needs its GR number
            Assert.Contains("Couldnt be Saved", web.Post("/StudentMaster/add_medical_detail", "ref_id", id, "gr_no", "", "height", "1", "report_date", "2025-06-01",
                "__RequestVerificationToken", token));

            // Returns the student's parent records as JSON. The regex takes the first `PARENT` id
            // found there.
            string parents = web.Post("/StudentMaster/editparentdetail", "ref_id", id);
            string parent = Regex.Match(parents, "\"parent_id\":\"(PARENT\\d+)\"").Groups[1].Value;
            // a link followed from another site changes nothing
            web.Strict = false;
            web.Get("/StudentMaster/editparentdetails?ref_id=" + parent + "&name=Forged&relation=Father");
            // Restored at once, so a failing status from any later request still throws.
            web.Strict = true;
            Assert.Contains("updated Successfully", web.Post("/StudentMaster/editparentdetails", "ref_id", parent,
                "name", "Suresh M", "relation", "Father", "qualification", "MCom", "profession", "Trader", "con_no", "9811111112", "__RequestVerificationToken", token));

            string info = web.Get("/StudentMaster/GetStudentInfo?ref_id=" + id);
            // The medical record's id is read from the hidden `medical_id` input on the student's
            // info page.
            string medical = Regex.Match(info, "name=\"medical_id\" type=\"hidden\" value=\"(MEDICAL\\d+)\"").Groups[1].Value;
            Assert.Contains("Medical Details updated", web.Post("/StudentMaster/editmedicalInfo", "medical_id", medical, "ref_id", id,
                "gr_no", "1", "height", "141", "weight", "36", "blood_group", "B+", "body_weakness", "no", "weakness_description", "", "remark", "fit",
                "report_date", "2025-06-02", "__RequestVerificationToken", token));
            info = web.Get("/StudentMaster/GetStudentInfo?ref_id=" + id);
            // Checks that the GET carrying `name=Forged` left no trace, while the posted edits of
            // parent and medical data show up.
            Assert.DoesNotContain("Forged", info);
            Assert.Contains("value=\"Suresh M\"", info);
            Assert.Contains("value=\"MCom\"", info);
            Assert.Contains("value=\"Anil\"", info);
            Assert.Contains("value=\"Neha\"", info);
            Assert.Contains("value=\"141\"", info);
            // No address is posted in this test, so this text must come from the record as
            // admitted.
            Assert.Contains("5 Hill Rd, Mumbai, Maharashtra", info);
        }

        [Fact]
        public void StudentIsEditedByFormAndByJsonKeepingItsPassingYear()
        {
            var web = Web.Admin();
            string surname = Web.Unique("Edt");
            string id = AdmissionTests.Admit(web, surname, random.Next(10000, 99999));
            string form = web.Get("/StudentMaster/EditStudentDetails?ref_id=" + id);
            Assert.Contains("value=\"" + surname + "\"", form);
            Assert.Contains("name=\"religion\" type=\"text\" value=\"Jain\"", form);

            // The upload returns the stored name as a JSON string: the base name, then
            // `_admin_SMS`, then the extension. For example, `me.png` becomes `me_admin_SMS.png`.
            string photo = web.PostFiles("/StudentMaster/sub_student_file", new string[0], "file", "me.png", new byte[] { 1 });
            Assert.Equal("\"me_admin_SMS.png\"", photo);
            // a name of several dots keeps its own extension; a page is not taken
            Assert.Equal("\"me.at.home_admin_SMS.png\"", web.PostFiles("/StudentMaster/sub_student_file", new string[0], "file", "me.at.home.png", new byte[] { 1 }));
            // An `.aspx` upload yields an empty JSON string. The next line checks that no such
            // file exists under the student photo folder.
            Assert.Equal("\"\"", web.PostFiles("/StudentMaster/sub_student_file", new string[0], "file", surname + ".aspx", new byte[] { 1 }));
            Assert.False(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../web/Images/UploadImages/student_photo/" + surname + "_admin_SMS.aspx")));
            // Posted as multipart with no file part, because `fileField` is null. `Web` follows
            // the redirect, so the Students list page is what comes back.
            Assert.Contains("<h2>Students</h2>", web.PostFiles("/StudentMaster/EditStudentDetails", new[] { "ref_id", id,
                "surname", surname, "name", "Kiran", "fathername", "Suresh", "gender", "Male", "dob", "2011-09-09",
                "contact_no", "9000000001", "pre_standard", "STANDARD4", "pre_standard_perc", "75", "selectedStandardId", "STANDARD5",
                "selectedStateId", "2", "selectedcityId", "4", "address", "6 Hill Rd", "religion", "Jain", "last_passing_year", "2023-04-01",
                "student_file", "me_admin_SMS.png", "marksheet_file", "", "lc_file", "" }, null, null, null));
            Assert.Contains("6 Hill Rd", web.Get("/StudentMaster/GetStudentInfo?ref_id=" + id));

            // Reloaded only so that `Token()` on the next post reads this form's anti-forgery
            // field. Without it, the last page would be the info page from the line above.
            web.Get("/StudentMaster/EditStudentDetails?ref_id=" + id);
            Assert.Contains("Student detail Updated Successfully!!", web.Post("/StudentMaster/EditStudentDetailss", "ref_id", id,
                "surname", surname, "name", "Kiran", "fathername", "Suresh", "dob", "2011-09-09", "gender", "Male", "email", "k@m.in", "contact_no", "9000000001",
                "student_photo", "me_admin_SMS.png", "standard_id", "STANDARD5", "class_id", "", "pre_standard", "STANDARD4", "pre_standard_perc", "76",
                "religion", "Jain", "address", "7 Hill Rd", "selectedStateId", "2", "selectedcityId", "4", "nationality", "Indian", "last_passing_year", "2022-04-01",
                "student_file", "me_admin_SMS.png", "marksheet_file", "", "lc_file", "", "__RequestVerificationToken", web.Token()));
            string info = web.Get("/StudentMaster/GetStudentInfo?ref_id=" + id);
            Assert.Contains("7 Hill Rd", info);
            // The year posted as `2022-04-01` is shown on the info page as `(2022)`, replacing the
            // earlier value.
            Assert.Contains("(2022)", info);
            Assert.Contains("me_admin_SMS.png", info);
        }

        [Fact]
        public void IdCardIsMadeForTheSearchedStudentsAndSaved()
        {
            var web = Web.Admin();
            string surname = Web.Unique("Card");
            int gr = random.Next(10000, 99999);
            AdmissionTests.Admit(web, surname, gr);
            Assert.Contains("href=\"/StudentMaster/IDHeaderFile\"", web.Get("/StudentMaster/GetSearchResult"));
            // The search is run in this session before the ID card steps. Later, `IdCarddetails`
            // must list this student's GR number.
            web.Post("/StudentMaster/Searchresult", "searchkeyword", surname, "standard_id", "", "class_id", "", "passing_year", "");
            Assert.Contains("href=\"/StudentMaster/SelectIdCardTemplate\"", web.Get("/StudentMaster/IDHeaderFile"));
            Assert.Equal("\"bannertmp_header_SMS.png__St. Mary\\u0027s\"", web.PostFiles("/StudentMaster/IDHeaderFile",
                new[] { "address", "St. Mary's" }, "file", "banner.png", new byte[] { 1 }));
            Assert.Contains("href=\"/StudentMaster/GetIdCard\"", web.Get("/StudentMaster/SelectIdCardTemplate"));
            // The chosen template number is echoed back as a JSON string.
            Assert.Equal("\"2\"", web.Get("/StudentMaster/setidcardtemplate?template=2"));
            Assert.Equal("\"success\"", web.Get("/StudentMaster/setidcardparameters?id_bg=white&id_border=blue&id_caption=red&id_val=black"));
            string card = web.Get("/StudentMaster/GetIdCard");
            Assert.Contains("colours = { bg: 'white', border: 'blue'", card);
            // The card page embeds the template, the header address and the banner path set in the
            // steps above.
            Assert.Contains("var template = '2', address = 'St. Mary\\u0027s'", card);
            Assert.Contains("var banner = '/Images/UploadImages/IDImageBanner/bannertmp_header_SMS.png'", card);
            // Switching back to template 1 changes the next card page as well, so the choice is
            // read again on every request.
            web.Get("/StudentMaster/setidcardtemplate?template=1");
            Assert.Contains("var template = '1'", web.Get("/StudentMaster/GetIdCard"));

            string cards = web.Get("/StudentMaster/IdCarddetails");
            Assert.Contains("\"gr_no\":" + gr + ",\"standard_id\":\"STANDARD5\",\"standard\":\"5th\"", cards);
            Assert.Contains("\"city_name\":\"Mumbai\"", cards);
            // The image data is the base64 of a single byte. The reply names the file after the GR
            // number, for example `12345_IdCard.png`.
            Assert.Equal("\"" + gr + "_IdCard.png\"", web.Post("/StudentMaster/SAVEIDCARD", "ImageDataa", Convert.ToBase64String(new byte[] { 7 }),
                "firstname", "Kiran", "Middlename", surname, "standard", "5th", "classname", "A", "gr_no", gr.ToString()));
            // The card is stored in a folder per standard and then per class, here `5th/A`, under
            // `IdCards`.
            Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../web/Images/UploadImages/IdCards/5th/A/" + gr + "_IdCard.png")));
            // a standard that names folders takes the card out of the ID card folder no more
            Assert.Equal("\"\"", web.Post("/StudentMaster/SAVEIDCARD", "ImageDataa", Convert.ToBase64String(new byte[] { 7 }),
                "firstname", "Kiran", "Middlename", surname, "standard", "../..", "classname", surname, "gr_no", gr.ToString()));
            // The unique surname is used as the class name, so a folder with that name under the
            // upload folder could only come from this post.
            Assert.False(Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../web/Images/UploadImages/" + surname)));
        }
    }
}

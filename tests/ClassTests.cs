/*
 * Drives the class pages of the MVC site as a signed-in administrator, with each test making its
 * own class name through Web.Unique so that rows left by other runs don't match its checks. After
 * each add, edit and delete the tests read the HTML list back. They also check the JSON lists
 * returned to POST requests and the name-uniqueness answer.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace SMS.Tests
{
    public class ClassTests
    {
        [Fact]
        public void ClassIsAddedEditedListedAndDeleted()
        {
            var web = Web.Admin();
            string name = Web.Unique("cls");
            Assert.Contains("<option value=\"STANDARD1\">1st</option>", web.Get("/Class/AddClass"));
            Assert.Contains("Class details saved successfully", web.Post("/Class/AddClass", "SelectedFieldId", "STANDARD3", "name", name, "flag", "true"));
            string list = web.Get("/Class/GetAllClassDetails");
            // The new class's id is taken from the list row that shows both STANDARD3 and the
            // unique name; the id is that row's first cell, and the next assertion needs it to
            // start with CLASS.
            string id = Regex.Match(list, @"<td>(\w+)</td>\s*<td>STANDARD3</td>\s*<td>" + name + "</td>").Groups[1].Value;
            Assert.StartsWith("CLASS", id);

            Assert.Contains("value=\"" + name + "\"", web.Get("/Class/EditClassDetails?ref_id=" + id));
            // The edit POST answers with the list itself, so the changed standard and the name
            // with b appended are checked in the page it returns.
            list = web.Post("/Class/EditClassDetails", "ref_id", id, "standard_id", "STANDARD4", "name", name + "b", "flag", "true");
            Assert.Matches(@"<td>" + id + @"</td>\s*<td>STANDARD4</td>\s*<td>" + name + "b</td>", list);

            list = web.Get("/Class/DeleteClass?ref_id=" + id);
            Assert.DoesNotContain("<td>" + id + "</td>", list);
        }

        [Fact]
        public void ClassListsComeAsJsonToPostRequests()
        {
            var web = Web.Admin();
            string name = Web.Unique("json");
            web.Post("/Class/AddClass", "SelectedFieldId", "STANDARD5", "name", name, "flag", "true");
            // GetDistinctClassList is posted with no fields and must include the class just added.
            Assert.Contains("\"name\":\"" + name + "\"", web.Post("/Class/GetDistinctClassList"));
            string selected = web.Post("/Class/GetSelectedClassList", "selectedStandardId", "STANDARD5");
            Assert.Contains("\"standard_id\":\"STANDARD5\",\"name\":\"" + name + "\"", selected);
            // The filtered answer must hold no class of another standard.
            Assert.DoesNotContain("STANDARD6", selected);
        }

        [Fact]
        public void ClassNameCheckAnswersTrueForAFreeNameAndFalseForATakenOne()
        {
            var web = Web.Admin();
            string name = Web.Unique("uniq");
            Assert.Equal("True", web.Get("/Class/IsUnique?FieldValue=" + name));
            web.Post("/Class/AddClass", "SelectedFieldId", "STANDARD1", "name", name, "flag", "true");
            Assert.Equal("False", web.Get("/Class/IsUnique?FieldValue=" + name));
        }
    }
}

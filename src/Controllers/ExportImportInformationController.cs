/*
 * Imports student records from an uploaded .xlsx workbook into SQL Server, and exports either the
 * stored records or a blank template as a four-sheet workbook. The upload actions save the file
 * under ~/ExcelFiles. ReadExcel then loads every worksheet into a DataTable whose columns come
 * from the sheet's first row, checks the first sheet's required fields and gr_no values, and
 * passes the DataSet to StoreInDB only when no row was flagged. StoreInDB inserts the student rows
 * in one transaction, then looks up each new student's ref_id to insert matching parent, sibling
 * and guardian rows from sheets two to four. Results reach the views through Session and ViewBag
 * keys, and both export actions write the workbook straight into the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Data;
using System.IO;
using ClosedXML.Excel;
using System.Data.SqlClient;
using System.Configuration;
using SMS.Model;
using SMS.BO;
using System.Web.UI;

namespace SMS.Controllers
{
    public class ExportImportInformationController : Controller
    {
        /// <summary>
        /// GR numbers read from the database, plus each new number ReadExcel accepts from the file.
        /// Contains checks against this list catch numbers that already exist and numbers repeated
        /// inside the same file.
        /// </summary>
        List<int> lstGR;
        /// <summary>
        /// GR numbers that ReadExcel accepted in the current read, kept as strings and copied into
        /// Session["successfull_insertion_list"].
        /// </summary>
        List<string> validGR;
        /// <summary>
        /// Messages for rows that failed a check. Each one begins with the row's GR number followed
        /// by a space, and StoreInDB relies on that format to recover the numbers to skip. Instance
        /// fields keep their values only within the request that set them, so values that must
        /// reach a later request travel through Session.
        /// </summary>
        List<string> lstGRDuplicate;
        /// <summary>
        /// Set by TotalrowCount from GetTotalRecords.
        /// </summary>
        int total_row;
        /// <summary>
        /// Raised once for each student insert command StoreInDB builds, counted before the
        /// commands run; GetCount returns it.
        /// </summary>
        int ExecutedCount;
        /// <summary>
        /// Static, so a single value is shared by every request and every user. GetText raises it
        /// by four and ImportFile resets it to zero.
        /// </summary>
        static int Count = 0;
        /// <summary>
        /// While "NO", ReadExcel checks every gr_no against lstGR. The confirmation POST sets
        /// "YES", which leaves only the empty-gr_no check in force.
        /// </summary>
        string isconfirm = "NO";

        /// <summary>
        /// Blocks for about four seconds: four passes of one second each, raising the shared Count
        /// on each pass, before it returns a fixed message.
        /// </summary>
        public JsonResult GetText()
        {

            // Four iterations of a 1000 ms sleep add up to roughly 4000 ms before the JSON is
            // written.
            for (int i = 0; i < 4; i++)
            {
                Count++;
                Thread.Sleep(1000);
            }
            return Json("Download Complete...");
        }

        /// <summary>
        /// Takes the first posted file. Any file whose extension is not exactly ".xlsx" gets JSON
        /// 0, because the comparison is case-sensitive and so ".XLSX" is also rejected. An accepted
        /// file is stored under its own name and the action answers with the number of data rows
        /// GetTotalRecords counts.
        /// </summary>
        [HttpPost]
        public JsonResult UploadHandler()
        {
            HttpPostedFileBase file = Request.Files[0];
            if (Path.GetExtension(file.FileName) != ".xlsx")
                return Json(0);
            String path = Server.MapPath("~/ExcelFiles/");
            // Path.GetFileName drops any folder part the client sent, so the file always lands
            // directly in ~/ExcelFiles.
            file.SaveAs(Path.Combine(path, Path.GetFileName(file.FileName)));
            string fiename = Path.GetFileName(file.FileName);
            int totalrow = GetTotalRecords(fiename);
            return Json(totalrow);
        }

        /// <summary>
        /// Counts the data rows in a file already saved in ~/ExcelFiles. An empty name falls back
        /// to "abc.xlsx"; a null name does not match this check and goes on to GetTotalRecords
        /// unchanged.
        /// </summary>
        [HttpPost]
        public JsonResult TotalrowCount(string filename)
        {
            if (filename == "")
            {
                filename = "abc.xlsx";
            }
            total_row = GetTotalRecords(filename);
            return Json(total_row);
        }

        /// <summary>
        /// Returns the insert counter held by this controller instance.
        /// </summary>
        public JsonResult GetCount()
        {

            return Json(ExecutedCount);
        }

        // GET: ExportImportInformation
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Runs sp_get_all_gr and converts every returned gr_no to an int. A null gr_no in the
        /// result makes Convert.ToInt32 throw, since DBNull cannot be converted.
        /// </summary>
        public List<int> GetExistingGr()
        {
            SqlConnection con = ConnectionClass.Connection();

            List<int> lst = new List<int>();
            SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("sp_get_all_gr", con) { CommandType = CommandType.StoredProcedure });
            DataTable dt = new DataTable();
            con.Open();
            da.Fill(dt);
            con.Close();
            foreach (DataRow item in dt.Rows)
            {
                lst.Add(Convert.ToInt32(item["gr_no"]));
            }
            return lst;
        }

        /// <summary>
        /// Hands the current lstGRDuplicate to the view that lists the flagged rows.
        /// </summary>
        [HttpGet]
        public ActionResult confirmationview()
        {
            ViewBag.lstGRDuplicate = lstGRDuplicate;
            return View();

        }

        /// <summary>
        /// Reads the same file again under confirmation. It uses the name ImporttFile stored in
        /// Session; if that key is missing, the ToString call throws. With isconfirm set to "YES",
        /// GR numbers that already exist no longer block the import; empty required fields and an
        /// empty gr_no still do. The action redirects to GetReport whether or not the import ran.
        /// </summary>
        [HttpPost]
        public ActionResult confirmationview(FormCollection fc)
        {
            isconfirm = "YES";
            // Fresh database GR list, so a gr_no that is still empty can be flagged.
            lstGR = GetExistingGr();
            string extension = Session["excellfilename"].ToString();
            bool result = ReadExcel(extension);
            if (result)
            {
                SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["constr"].ConnectionString);

                // The VALUES list is positional, so tbl_ImportData_details must have exactly these
                // two columns in this order: file name, then the import time as text.
                SqlCommand cmd2 = new SqlCommand(@"insert into tbl_ImportData_details values(@file_name,@import_date)", con);
                cmd2.Parameters.AddWithValue("@file_name", extension);
                cmd2.Parameters.AddWithValue("@import_date", Convert.ToString(DateTime.Now));
                con.Open();
                cmd2.ExecuteNonQuery();
                con.Close();
                ViewBag.Msg = "File Imported Successfully...";
                ViewBag.Message = "All Student Details Imported and Saved Successfully!!";

            }

            // The redirect happens in both outcomes; ViewBag values set above belong to this
            // request only.
            return RedirectToAction("GetReport");

        }

        [HttpGet]
        public ActionResult GetReport()
        {
            ViewBag.lstGRDuplicate = lstGRDuplicate;
            return View();

        }

        /// <summary>
        /// Clears the shared counter and the Session counters before the upload page is shown, so
        /// figures from an earlier import do not appear.
        /// </summary>
        [HttpGet]
        public ActionResult ImportFile()
        {
            Count = 0;
            Session["total_record"] = "";
            Session["unsuccess_insertion"] = "";
            Session["successfull_insertion"] = "";
            Session["successfull_insertion_list"] = new List<string>();
            Session["duplicate_record"] = new List<string>();
            return View();
        }

        /// <summary>
        /// Answers with three "true"/"false" flags joined by "__". The first flag means the content
        /// type was not the xlsx MIME type, the second means the part after the first dot was not
        /// "xlsx", and the third means validation flagged rows. A clean import returns
        /// "false__false__false"; a file with an existing GR number returns "false__false__true".
        /// </summary>
        [HttpPost]
        public JsonResult ImporttFile()
        {
            string m = "false";
            string environment = "false";
            string filename = "false";

            HttpPostedFileBase file = Request.Files[0];
            String path = Server.MapPath("~/ExcelFiles/");
            // Stores a copy under the original name only when the extension matches. The copy that
            // actually gets read is saved again below under a timestamped name.
            if (Path.GetExtension(file.FileName) == ".xlsx")
                file.SaveAs(Path.Combine(path, Path.GetFileName(file.FileName)));

            if (file.FileName != null)
            {
                lstGR = GetExistingGr();
                string extenstion = file.ContentType;
                string fileName = Path.GetFileName(file.FileName);
                if (extenstion == "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")
                {
                    // a[1] is the text between the first and second dot. "report.v2.xlsx" gives
                    // "v2" and sets the second flag, and a name with no dot leaves a[1] out of
                    // range.
                    string[] a = fileName.Split('.');

                    if (a[1]=="xlsx")
                        {


                        // Appends day, month, year, hour, minute, second and millisecond, each
                        // joined by '_' with no zero padding, so a minute of 7 is written as "7".
                        // Repeated uploads of the same name then get distinct stored files.
                        a[0] = a[0] + '_' + DateTime.Now.Date.Day + '_' + DateTime.Now.Date.Month + '_' + DateTime.Now.Date.Year + '_' + DateTime.Now.Hour+'_'+DateTime.Now.Minute+'_'+DateTime.Now.Second + '_'+DateTime.Now.Millisecond;
                        fileName = a[0] + "." + a[1];
                        file.SaveAs(Server.MapPath("~/ExcelFiles/" + fileName));

                        // Kept in Session so that the confirmation POST can reread this exact
                        // stored file.
                        Session["excellfilename"] = fileName;
                        // Returns true only when every row passed and StoreInDB ran.
                        bool result = ReadExcel(fileName);
                        if (result)
                        {
                            SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["constr"].ConnectionString);

                            SqlCommand cmd2 = new SqlCommand(@"insert into tbl_ImportData_details values(@file_name,@import_date)", con);
                            cmd2.Parameters.AddWithValue("@file_name", fileName);
                            cmd2.Parameters.AddWithValue("@import_date", Convert.ToString(DateTime.Now));
                            con.Open();
                            cmd2.ExecuteNonQuery();
                            con.Close();
                            ViewBag.Msg = "File Imported Successfully...";
                            ViewBag.Message = "All Student Details Imported and Saved Successfully!!";

                        }
                        else if (lstGRDuplicate != null)
                        {
                            m = "true";
                            RedirectToAction("confirmationview");
                        }
                    }
                    else
                    {
                        environment = "true";
                        ViewBag.err = "Please Upload with xlsx Extension";
                    }
                }
                else
                {
                    filename = "true";
                    ViewBag.err = "Please Upload Proper File";
                }

            }

            // Example: a file with the right MIME type whose name is "data.csv.xlsx" yields
            // "false__true__false".
            var msgToView = filename + "__" + environment + "__" + m;
            return Json(msgToView, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Shows the export page.
        /// </summary>
        public ActionResult ExportFile()
        {

            return View();
        }
        /// <summary>
        /// ExportData writes the workbook and ends the response while sending it.
        /// </summary>
        [HttpPost]
        public ActionResult ExportFile(FormCollection fc)
        {

            ExportData();
            return View();
        }

        /// <summary>
        /// Sends the empty template built by ExportBlankFormat.
        /// </summary>
        public ActionResult BlankFormat()
        {
            ExportBlankFormat();
            return RedirectToAction("ExportFile");
        }

        /// <summary>
        /// Fills four tables from stored procedures. Each table is named after the sheet it
        /// becomes, in the order Student, Parent, Sibling, Guardian. StoreInDB and tblNames expect
        /// that same order and those same names, so an exported file can be imported again.
        /// </summary>
        private bool ExportData()
        {
            SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["constr"].ConnectionString);
            DataTable dtStudentMaster = new DataTable();
            DataTable dtParentDetails = new DataTable();
            DataTable dtSibling = new DataTable();
            DataTable dtGuardians = new DataTable();
            dtStudentMaster.TableName = "Student Details";
            dtParentDetails.TableName = "Parent Details";
            dtSibling.TableName = "Sibling Details";
            dtGuardians.TableName = "Guardian Details";
            // A gr_no column added before Fill comes first on these three sheets, ahead of the
            // columns the procedures return; a returned gr_no column fills it by name.
            dtParentDetails.Columns.Add("gr_no");
            dtSibling.Columns.Add("gr_no");
            dtGuardians.Columns.Add("gr_no");
            con.Open();
            // The four adapters share one connection that is opened once before all the fills and
            // closed after them.
            SqlDataAdapter da1 = new SqlDataAdapter("sp_select_ExportStudentMaster", con) { SelectCommand = { CommandType = CommandType.StoredProcedure } };
            SqlDataAdapter da2 = new SqlDataAdapter("sp_select_ExportParentDetails", con) { SelectCommand = { CommandType = CommandType.StoredProcedure } };
            SqlDataAdapter da3 = new SqlDataAdapter("sp_select_ExportSiblings", con) { SelectCommand = { CommandType = CommandType.StoredProcedure } };
            SqlDataAdapter da4 = new SqlDataAdapter("sp_select_ExportGuardians", con) { SelectCommand = { CommandType = CommandType.StoredProcedure } };
            da1.Fill(dtStudentMaster);
            da2.Fill(dtParentDetails);
            da3.Fill(dtSibling);
            da4.Fill(dtGuardians);
            con.Close();
            DataSet dataSet = new DataSet();
            dataSet.Tables.Add(dtStudentMaster);
            dataSet.Tables.Add(dtParentDetails);
            dataSet.Tables.Add(dtSibling);
            dataSet.Tables.Add(dtGuardians);
            using (XLWorkbook wb = new XLWorkbook())
            {
                // Adds one worksheet per DataTable, each named by its TableName.
                wb.Worksheets.Add(dataSet);
                // Centered, bold styling is set at workbook level for every sheet.
                wb.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                wb.Style.Font.Bold = true;
                // Clearing first drops any buffered page output, so the body holds only the
                // workbook bytes, offered as the download StudentInfo.xlsx.
                Response.Clear();
                Response.Buffer = true;
                Response.Charset = "";
                Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                Response.AddHeader("content-disposition", "attachment;filename= StudentInfo.xlsx");
                using (MemoryStream MyMemoryStream = new MemoryStream())
                {
                    // ClosedXML writes into memory first, and the whole buffer is then copied to
                    // the response.
                    wb.SaveAs(MyMemoryStream);
                    MyMemoryStream.WriteTo(Response.OutputStream);
                    Response.Flush();
                    Response.End();
                }
            }
            // Returns false in every case; callers ignore the value.
            return false;


        }

        /// <summary>
        /// Builds a DataSet from every worksheet of the stored file, then validates only the first
        /// table. That table must contain the columns surname, name, fathername, gender, dob,
        /// contact_no, standard_id, class_id, roll_no and gr_no; a missing column makes the row
        /// indexer throw. All cell values are stored as strings.
        /// </summary>
        private bool ReadExcel(string FileName)
        {
            string path = Server.MapPath("~/ExcelFiles/" + FileName);

            using (XLWorkbook workBook = new XLWorkbook(path))
            {
                DataSet dataSet = new DataSet();
                // ClosedXML numbers worksheets from 1, hence i + 1.
                for (int i = 0; i < workBook.Worksheets.Count; i++)
                {
                    IXLWorksheet workSheet = workBook.Worksheet(i + 1);
                    //Create a new DataTable.
                    DataTable dt = new DataTable();
                    dt.TableName = workSheet.Name;
                    //Loop through the Worksheet rows.
                    bool firstRow = true;
                    foreach (IXLRow row in workSheet.Rows())
                    {
                        //Use the first row to add columns to DataTable.
                        if (firstRow)
                        {
                            foreach (IXLCell cell in row.Cells())
                            {
                                // Header text becomes the column name; two equal headers make
                                // Columns.Add throw a duplicate-name exception.
                                dt.Columns.Add(cell.Value.ToString());
                            }
                            firstRow = false;
                        }
                        else
                        {
                            //Add rows to DataTable.
                            dt.Rows.Add();
                            int i1 = 0;
                            // Reads columns 1 through the header count by position. Cells to the
                            // right of the last header are ignored, and each value keeps its
                            // column index.
                            foreach (IXLCell cell in row.Cells(1, dt.Columns.Count))
                            {
                                dt.Rows[dt.Rows.Count - 1][i1] = cell.Value.ToString();
                                i1++;
                            }
                        }
                    }
                    dataSet.Tables.Add(dt);
                }
                if (dataSet.Tables.Count > 0)
                {
                    // Both lists are replaced on every read, so earlier messages never carry over.
                    lstGRDuplicate = new List<string>();
                    validGR = new List<string>();
                    string err = "";
                    string gr_error = "";
                    bool check = false;
                    int item = 0;
                    for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                    {
                        // The same total is written on every pass; an empty sheet never sets it.
                        Session["total_record"] = Convert.ToString(dataSet.Tables[0].Rows.Count); ;
                        // For each empty required field, the label is appended to err. A message
                        // is added only when gr_no parses as an int. Row numbers count data rows,
                        // so the first row below the header is "Row no 1".
                        if (dataSet.Tables[0].Rows[i]["surname"].ToString() == "")
                        {
                            err = err + "Surname,";
                            if (int.TryParse(dataSet.Tables[0].Rows[i]["gr_no"].ToString(), out item))
                            {
                                lstGRDuplicate.Add(item + " Surname is missing at Row no " + (i + 1));
                            }
                        }
                        if (dataSet.Tables[0].Rows[i]["name"].ToString() == "")
                        {
                            err = err + "Student Name,";
                            if (int.TryParse(dataSet.Tables[0].Rows[i]["gr_no"].ToString(), out item))
                            {
                                lstGRDuplicate.Add(item + " Student Name is missing at Row no " + (i + 1));
                            }
                        }
                        if (dataSet.Tables[0].Rows[i]["fathername"].ToString() == "")
                        {
                            err = err + "Father Name,";
                            if (int.TryParse(dataSet.Tables[0].Rows[i]["gr_no"].ToString(), out item))
                            {
                                lstGRDuplicate.Add(item + " Father Name is missing at Row no " + (i + 1));
                            }
                        }
                        if (dataSet.Tables[0].Rows[i]["gender"].ToString() == "")
                        {
                            err = err + "Gender,";
                            if (int.TryParse(dataSet.Tables[0].Rows[i]["gr_no"].ToString(), out item))
                            {
                                lstGRDuplicate.Add(item + " Gender is missing at Row no " + (i + 1));
                            }
                        }
                        if (dataSet.Tables[0].Rows[i]["dob"].ToString() == "")
                        {
                            err = err + "DOB,";
                            if (int.TryParse(dataSet.Tables[0].Rows[i]["gr_no"].ToString(), out item))
                            {
                                lstGRDuplicate.Add(item + " DOB is missing at Row no " + (i + 1));
                            }
                        }

                        if (dataSet.Tables[0].Rows[i]["contact_no"].ToString() == "")
                        {
                            err = err + "Contact Number,";
                            if (int.TryParse(dataSet.Tables[0].Rows[i]["gr_no"].ToString(), out item))
                            {
                                lstGRDuplicate.Add(item + " Contact Number is missing at Row no " + (i + 1));
                            }
                        }

                        if (dataSet.Tables[0].Rows[i]["standard_id"].ToString() == "")
                        {
                            err = err + "Standard,";
                            if (int.TryParse(dataSet.Tables[0].Rows[i]["gr_no"].ToString(), out item))
                            {
                                lstGRDuplicate.Add(item + " Standard is missing at Row no " + (i + 1));
                            }
                        }

                        if (dataSet.Tables[0].Rows[i]["class_id"].ToString() == "")
                        {
                            err = err + "Class,";
                            if (int.TryParse(dataSet.Tables[0].Rows[i]["gr_no"].ToString(), out item))
                            {
                                lstGRDuplicate.Add(item + " Class is missing at Row no " + (i + 1));
                            }
                        }

                        if (dataSet.Tables[0].Rows[i]["roll_no"].ToString() == "")
                        {
                            err = err + "Roll Number,";
                            if (int.TryParse(dataSet.Tables[0].Rows[i]["gr_no"].ToString(), out item))
                            {
                                lstGRDuplicate.Add(item + " Roll Number is missing at Row no " + (i + 1));
                            }
                        }
                        // With isconfirm "NO", every row's gr_no is checked; during confirmation
                        // only rows with an empty gr_no enter this block.
                        if (isconfirm == "NO" || dataSet.Tables[0].Rows[i]["gr_no"].ToString() == "")
                        {
                            if (dataSet.Tables[0].Rows[i]["gr_no"].ToString() == "")
                            {
                                gr_error = gr_error + dataSet.Tables[0].Rows[i];
                                err = err + "GR Number,";
                                if (int.TryParse(dataSet.Tables[0].Rows[i]["gr_no"].ToString(), out item))
                                {
                                    lstGRDuplicate.Add(item + " is missing at Row no " + (i + 1));
                                }
                            }
                            else if (int.TryParse(dataSet.Tables[0].Rows[i]["gr_no"].ToString(), out item))
                            {
                                // Because accepted numbers are added to lstGR, a second row
                                // carrying 105 in the same sheet is reported as "105 is already
                                // Exist at Row no …", even when 105 is new to the database.
                                if (lstGR.Contains(item))
                                {
                                    lstGRDuplicate.Add(item + " is already Exist at Row no " + (i + 1));
                                }
                                else
                                {
                                    lstGR.Add(item);
                                    validGR.Add(Convert.ToString(item));
                                    Session["successfull_insertion_list"] = validGR;
                                }

                            }

                        }


                        // err and lstGRDuplicate only ever grow, so once any row is flagged, check
                        // stays false. The value left after the loop means "no row flagged". An
                        // empty first sheet never enters the loop and leaves check false.
                        if (err == "" && lstGRDuplicate.Count == 0)
                        {
                            check = true;
                        }
                        else
                        {
                            check = false;
                        }
                    }
                    if (check)
                    {
                        // Holds every GR number known after this read, the database ones included.
                        Session["Success_record"] = lstGR;
                        // The DataSet goes on with all its sheets; StoreInDB reads the child
                        // tables by position.
                        return StoreInDB(dataSet);
                    }
                    else if (err != "")
                    {

                        // Drops the trailing comma: "Surname,DOB," becomes "Surname,DOB", and
                        // labels repeat when several rows miss the same field.
                        err = err.Remove(err.Length - 1);
                        ViewBag.err = "Please Fillup " + err + "Details then upload it again.";
                    }
                    else
                    {
                        ViewBag.err = "";
                    }
                    // Records the whole row count as unsuccessful, since nothing is inserted on
                    // this path.
                    Session["unsuccess_insert"] = (Session["total_record"].ToString());
                    ViewBag.lstGRDuplicate = lstGRDuplicate;
                    // Saved so that a later confirmation run can tell StoreInDB which GR numbers
                    // to skip.
                    Session["duplicate_record"] = lstGRDuplicate;
                    Session["successfull_insertion_list"] = validGR;
                    return false;
                }
                return false;
            }
        }

        /// <summary>
        /// Parses every worksheet the same way ReadExcel does and adds up the data rows across all
        /// sheets, with header rows left out. Sheets of 11, 6, 3 and 4 used rows give 10 + 5 + 2 +
        /// 3 = 20. It also resets lstGRDuplicate to an empty list.
        /// </summary>
        int GetTotalRecords(string filenaame)
        {
            int TotalRow = 0;

            string path = Server.MapPath("~/ExcelFiles/" + filenaame);

            using (XLWorkbook workBook = new XLWorkbook(path))
            {
                
                DataSet dataSet = new DataSet();
                for (int i = 0; i < workBook.Worksheets.Count; i++)
                {
                    IXLWorksheet workSheet = workBook.Worksheet(i + 1);
                    DataTable dt = new DataTable();
                    dt.TableName = workSheet.Name;
                    bool firstRow = true;
                    foreach (IXLRow row in workSheet.Rows())
                    {
                        if (firstRow)
                        {
                            foreach (IXLCell cell in row.Cells())
                            {
                                dt.Columns.Add(cell.Value.ToString());
                            }
                            firstRow = false;
                        }
                        else
                        {
                            dt.Rows.Add();
                            int i1 = 0;
                            // Unlike ReadExcel, this takes every cell the row returns, placing
                            // each value by its order in the row.
                            foreach (IXLCell cell in row.Cells())
                            {
                                dt.Rows[dt.Rows.Count - 1][i1] = cell.Value.ToString();
                                i1++;
                            }
                        }
                    }
                    dataSet.Tables.Add(dt);
                }
                TotalRow = 0;
                if (dataSet.Tables.Count > 0)
                {
                    lstGRDuplicate = new List<string>();
                        for (int tbl = 0; tbl < dataSet.Tables.Count; tbl++)
                        {
                            TotalRow = TotalRow + dataSet.Tables[tbl].Rows.Count;
                            // Stored as an int here, whereas ReadExcel stores the same key as a
                            // string.
                            Session["total_record"] = TotalRow;
                        }
                        return TotalRow;
                }
                return TotalRow;
            }
        }

        /// <summary>
        /// Same steps as ExportData, with the template procedures and the file name
        /// SampleStudentInfo.xlsx. No gr_no columns are added in advance, so each sheet has only
        /// the columns its procedure returns.
        /// </summary>
        private bool ExportBlankFormat()
        {
            SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["constr"].ConnectionString);
            DataTable dtStudentMaster = new DataTable();
            DataTable dtParentDetails = new DataTable();
            DataTable dtSibling = new DataTable();
            DataTable dtGuardians = new DataTable();
            dtStudentMaster.TableName = "Student Details";
            dtParentDetails.TableName = "Parent Details";
            dtSibling.TableName = "Sibling Details";
            dtGuardians.TableName = "Guardian Details";
            con.Open();
            SqlDataAdapter da1 = new SqlDataAdapter("sp_select_ExportStudentMasterSample", con) { SelectCommand = { CommandType = CommandType.StoredProcedure } };
            SqlDataAdapter da2 = new SqlDataAdapter("sp_select_ExportParentDetailsSample", con) { SelectCommand = { CommandType = CommandType.StoredProcedure } };
            SqlDataAdapter da3 = new SqlDataAdapter("sp_select_ExportSiblingsSample", con) { SelectCommand = { CommandType = CommandType.StoredProcedure } };
            SqlDataAdapter da4 = new SqlDataAdapter("sp_select_ExportGuardiansSample", con) { SelectCommand = { CommandType = CommandType.StoredProcedure } };
            da1.Fill(dtStudentMaster);
            da2.Fill(dtParentDetails);
            da3.Fill(dtSibling);
            da4.Fill(dtGuardians);
            con.Close();
            DataSet dataSet = new DataSet();
            dataSet.Tables.Add(dtStudentMaster);
            dataSet.Tables.Add(dtParentDetails);
            dataSet.Tables.Add(dtSibling);
            dataSet.Tables.Add(dtGuardians);
            using (XLWorkbook wb = new XLWorkbook())
            {
                wb.Worksheets.Add(dataSet);
                wb.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                wb.Style.Font.Bold = true;
                Response.Clear();
                Response.Buffer = true;
                Response.Charset = "";
                Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                Response.AddHeader("content-disposition", "attachment;filename= SampleStudentInfo.xlsx");
                using (MemoryStream MyMemoryStream = new MemoryStream())
                {
                    wb.SaveAs(MyMemoryStream);
                    MyMemoryStream.WriteTo(Response.OutputStream);
                    Response.Flush();
                    Response.End();
                }
            }

            // Empties the tables once the response has been written.
            dataSet.Clear();
            dtGuardians.Clear();
            dtParentDetails.Clear();
            dtSibling.Clear();
            dtStudentMaster.Clear();

            return false;

        }
        /// <summary>
        /// Inserts the validated workbook. The first sheet must be named "Student Details" and the
        /// second "Parent Details". Student rows whose GR number appears in the saved duplicate
        /// messages are skipped and counted. The other student rows are inserted in one
        /// transaction, and their parent, sibling and guardian rows follow, one command at a time.
        /// Returns true whenever it finishes.
        /// </summary>
        private bool StoreInDB(DataSet ds)
        {
            Session["unsuccess_insert"] = 0;
            Session["success_insert"] = 0;
            SqlConnection con = ConnectionClass.Connection();
            ExportImportInformationModel obj = new ExportImportInformationModel();
            // On the confirmation path this list comes from the earlier failed read, so rows
            // flagged then are skipped now.
            if (Session["duplicate_record"] != null)
            {
                lstGRDuplicate = (List<string>)Session["duplicate_record"];
            }
            else
            {
                lstGRDuplicate = new List<string>();
            }

            List<int> lstGRDuplicate1 = new List<int>();
            for (int i1 = 0; i1 < lstGRDuplicate.Count; i1++)
            {
                // Every message ReadExcel adds begins with the GR number it parsed, so "105 is
                // already Exist at Row no 3" yields 105.
                string[] strarr = lstGRDuplicate[i1].ToString().Split(' ');
                lstGRDuplicate1.Add(Convert.ToInt32(strarr[0]));
            }
            // Uses the sheet name, not the position, to decide whether the student sheet is
            // present.
            if(tblNames(ds.Tables[0].TableName) == "tbl_student_master")
            {
                    

                string query = @"insert into tbl_student_master (surname,name,fathername,gender,dob,contact_no,email,Student_photo,pre_standard,pre_standard_perc,last_marksheet,leaving_certi,inquiry_status,religion,caste,address,state,city,nationality,mother_tongue,body_illness,last_school_name,last_passing_year,reason_of_leaving_school,joining_reason,cdate,udate,standard_id,class_id,roll_no,gr_no) values";
                // Counts every row on the sheet, skipped rows included.
                Session["total_record"] = Convert.ToString(ds.Tables[0].Rows.Count);
                List<SqlCommand> commands = new List<SqlCommand>();

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // A gr_no that is not a whole number makes Convert.ToInt32 throw here.
                    int gr = Convert.ToInt32(ds.Tables[0].Rows[i]["gr_no"].ToString());
                    if (lstGRDuplicate1.Contains(gr))
                    {
                        // The skip counter is kept in Session and read back as text on each pass.
                        int uns = Convert.ToInt32(Session["unsuccess_insert"].ToString());
                        uns++;
                        Session["unsuccess_insert"] = uns;
                        continue;
                    }
                    else
                    {
                        var pre_std_nm = ds.Tables[0].Rows[i]["pre_standard"].ToString();
                        var std_nm = ds.Tables[0].Rows[i]["standard_id"].ToString();
                        var class_nm = ds.Tables[0].Rows[i]["class_id"].ToString();
                        var state_nm = ds.Tables[0].Rows[i]["state"].ToString();
                        var city_nm = ds.Tables[0].Rows[i]["city"].ToString();

                        // Turns the names typed in the sheet into ids. Class lookup uses the
                        // standard id and city lookup uses the state id, so a class or city name
                        // depends on its parent value.
                        var pre_std_id = obj.get_pre_standard_id(pre_std_nm);
                        var std_id = obj.get_standard_id(std_nm);
                        var class_id = obj.get_class_id(class_nm, std_id);
                        var state_id = obj.get_state_id(state_nm);
                        var city_id = obj.get_city_id(city_nm, state_id);

                        DateTime cdate = System.DateTime.Now;
                        DateTime udate = System.DateTime.Now;
                        // Counted when the command is built, before any insert runs.
                        ExecutedCount++;
                        // Photo and document columns get fixed placeholder file names and
                        // inquiry_status gets '2'; every other value is passed as a parameter.
                        SqlCommand insert_cmd = new SqlCommand(query + "(@surname,@name,@fathername,@gender,@dob,@contact_no,@email,'student_profile.png',@pre_standard,@pre_standard_perc,'result_document.png','lc_document.png','2',@religion,@caste,@address,@state,@city,@nationality,@mother_tongue,@body_illness,@last_school_name,@last_passing_year,@reason_of_leaving_school,@joining_reason,@cdate,@udate,@standard_id,@class_id,@roll_no,@gr_no)");
                        insert_cmd.Parameters.AddWithValue("@surname", ds.Tables[0].Rows[i]["surname"].ToString());
                        insert_cmd.Parameters.AddWithValue("@name", ds.Tables[0].Rows[i]["name"].ToString());
                        insert_cmd.Parameters.AddWithValue("@fathername", ds.Tables[0].Rows[i]["fathername"].ToString());
                        insert_cmd.Parameters.AddWithValue("@gender", ds.Tables[0].Rows[i]["gender"].ToString());
                        insert_cmd.Parameters.AddWithValue("@dob", ds.Tables[0].Rows[i]["dob"].ToString());
                        insert_cmd.Parameters.AddWithValue("@contact_no", ds.Tables[0].Rows[i]["contact_no"].ToString());
                        insert_cmd.Parameters.AddWithValue("@email", ds.Tables[0].Rows[i]["email"].ToString());
                        insert_cmd.Parameters.AddWithValue("@pre_standard", pre_std_id);
                        insert_cmd.Parameters.AddWithValue("@pre_standard_perc", ds.Tables[0].Rows[i]["pre_standard_perc"].ToString());
                        insert_cmd.Parameters.AddWithValue("@religion", ds.Tables[0].Rows[i]["religion"].ToString());
                        insert_cmd.Parameters.AddWithValue("@caste", ds.Tables[0].Rows[i]["caste"].ToString());
                        insert_cmd.Parameters.AddWithValue("@address", ds.Tables[0].Rows[i]["address"].ToString());
                        insert_cmd.Parameters.AddWithValue("@state", state_id);
                        insert_cmd.Parameters.AddWithValue("@city", city_id);
                        insert_cmd.Parameters.AddWithValue("@nationality", ds.Tables[0].Rows[i]["nationality"].ToString());
                        insert_cmd.Parameters.AddWithValue("@mother_tongue", ds.Tables[0].Rows[i]["mother_tongue"].ToString());
                        insert_cmd.Parameters.AddWithValue("@body_illness", ds.Tables[0].Rows[i]["body_illness"].ToString());
                        insert_cmd.Parameters.AddWithValue("@last_school_name", ds.Tables[0].Rows[i]["last_school_name"].ToString());
                        insert_cmd.Parameters.AddWithValue("@last_passing_year", ds.Tables[0].Rows[i]["last_passing_year"].ToString());
                        insert_cmd.Parameters.AddWithValue("@reason_of_leaving_school", ds.Tables[0].Rows[i]["reason_of_leaving_school"].ToString());
                        insert_cmd.Parameters.AddWithValue("@joining_reason", ds.Tables[0].Rows[i]["joining_reason"].ToString());
                        // Both timestamps are sent as text in the server's culture format.
                        insert_cmd.Parameters.AddWithValue("@cdate", Convert.ToString(cdate));
                        insert_cmd.Parameters.AddWithValue("@udate", Convert.ToString(udate));
                        insert_cmd.Parameters.AddWithValue("@standard_id", std_id);
                        insert_cmd.Parameters.AddWithValue("@class_id", class_id);
                        insert_cmd.Parameters.AddWithValue("@roll_no", ds.Tables[0].Rows[i]["roll_no"].ToString());
                        insert_cmd.Parameters.AddWithValue("@gr_no", ds.Tables[0].Rows[i]["gr_no"].ToString());
                        commands.Add(insert_cmd);
                    }
                }

                int rows_affected = 0;

                // Commands are built without a connection and attached here. If any insert throws,
                // Commit is never reached and disposing the transaction rolls back every student
                // row.
                if (commands.Count > 0)
                {
                    con.Open();
                    using (SqlTransaction tran = con.BeginTransaction())
                    {
                        foreach (SqlCommand cmd in commands)
                        {
                            cmd.Connection = con;
                            cmd.Transaction = tran;
                            rows_affected += cmd.ExecuteNonQuery();
                        }
                        tran.Commit();
                    }
                    con.Close();
                }

                int ins_scc_cnt = 0;
                int ins_unscc_cnt = 0;

                // rows_affected is the sum over all inserts; for example, 8 rows inserted record
                // "8" as successful.
                if (rows_affected > 0)
                {
                    ins_scc_cnt++;
                    Session["successfull_insertion"] = Convert.ToString(rows_affected);
                }
                else
                {
                    ins_unscc_cnt++;
                    Session["unsuccess_insertion"] = Convert.ToString(rows_affected);
                }
            }

            // Only the second sheet's name is checked; sheets three and four are read by position.
            if (tblNames(ds.Tables[1].TableName) == "tbl_parent_detail")
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // a row left out has no student of its own to take the details
                    if (lstGRDuplicate1.Contains(Convert.ToInt32(ds.Tables[0].Rows[i]["gr_no"].ToString())))
                        continue;

                    // Finds the student just inserted by gr_no. ExecuteScalar returns the first
                    // row's ref_id, and when no row matches it returns null, which makes ToString
                    // throw.
                    SqlCommand msc = new SqlCommand(@"select ref_id from tbl_student_master where gr_no=@gr_no", con);
                    msc.Parameters.AddWithValue("@gr_no", ds.Tables[0].Rows[i]["gr_no"].ToString());
                    con.Open();
                    var msid = msc.ExecuteScalar().ToString();
                    con.Close();
                    var gr = ds.Tables[0].Rows[i]["gr_no"].ToString();

                    // Each child sheet is scanned in full for every student. Matching is an exact
                    // string comparison, so "105" does not match " 105".
                    for (int j = 0; j < ds.Tables[1].Rows.Count; j++)
                    {

                        if (ds.Tables[1].Rows[j]["gr_no"].ToString() == gr)
                        {
                            SqlCommand cmd6 = new SqlCommand(@"insert into tbl_parent_detail(stu_master_id,parent_name,parent_relation,parent_qualification,parent_profession,parent_contact_no) values(@stu_master_id,@parent_name,@parent_relation,@parent_qualification,@parent_profession,@parent_contact_no)", con);
                            cmd6.Parameters.AddWithValue("@stu_master_id", msid);
                            cmd6.Parameters.AddWithValue("@parent_name", ds.Tables[1].Rows[j]["parent_name"].ToString());
                            cmd6.Parameters.AddWithValue("@parent_relation", ds.Tables[1].Rows[j]["parent_relation"].ToString());
                            cmd6.Parameters.AddWithValue("@parent_qualification", ds.Tables[1].Rows[j]["parent_qualification"].ToString());
                            cmd6.Parameters.AddWithValue("@parent_profession", ds.Tables[1].Rows[j]["parent_profession"].ToString());
                            cmd6.Parameters.AddWithValue("@parent_contact_no", ds.Tables[1].Rows[j]["parent_contact_no"].ToString());

                            // Each child insert opens its own connection and runs outside the
                            // student transaction, so it commits on its own.
                            con.Open();
                            cmd6.ExecuteNonQuery();
                            con.Close();
                        }
                    }



                    // Sibling rows are matched the same way, against the third sheet.
                    for (int k = 0; k < ds.Tables[2].Rows.Count; k++)
                    {
                        if (ds.Tables[2].Rows[k]["gr_no"].ToString() == gr)
                        {
                            SqlCommand cmd7 = new SqlCommand(@"insert into tbl_sibling_detail(stu_master_id,sibling_name,sibling_school,sibling_standard,sibling_relation) values(@stu_master_id,@sibling_name,@sibling_school,@sibling_standard,@sibling_relation)", con);
                            cmd7.Parameters.AddWithValue("@stu_master_id", msid);
                            cmd7.Parameters.AddWithValue("@sibling_name", ds.Tables[2].Rows[k]["sibling_name"].ToString());
                            cmd7.Parameters.AddWithValue("@sibling_school", ds.Tables[2].Rows[k]["sibling_school"].ToString());
                            cmd7.Parameters.AddWithValue("@sibling_standard", ds.Tables[2].Rows[k]["sibling_standard"].ToString());
                            cmd7.Parameters.AddWithValue("@sibling_relation", ds.Tables[2].Rows[k]["sibling_relation"].ToString());

                            con.Open();
                            cmd7.ExecuteNonQuery();
                            con.Close();
                        }
                    }


                    // Guardian rows come from the fourth sheet, matched by the same exact gr_no
                    // text.
                    for (int l = 0; l < ds.Tables[3].Rows.Count; l++)
                    {
                        if (ds.Tables[3].Rows[l]["gr_no"].ToString() == gr)
                        {
                            SqlCommand cmd8 = new SqlCommand(@"insert into tbl_guardians_detail(stu_master_id,guardian_name,guardian_relation,guardian_qualification,guardian_profession,guardian_contact_no) values(@stu_master_id,@guardian_name,@guardian_relation,@guardian_qualification,@guardian_profession,@guardian_contact_no)", con);
                            cmd8.Parameters.AddWithValue("@stu_master_id", msid);
                            cmd8.Parameters.AddWithValue("@guardian_name", ds.Tables[3].Rows[l]["guardian_name"].ToString());
                            cmd8.Parameters.AddWithValue("@guardian_relation", ds.Tables[3].Rows[l]["guardian_relation"].ToString());
                            cmd8.Parameters.AddWithValue("@guardian_qualification", ds.Tables[3].Rows[l]["guardian_qualification"].ToString());
                            cmd8.Parameters.AddWithValue("@guardian_profession", ds.Tables[3].Rows[l]["guardian_profession"].ToString());
                            cmd8.Parameters.AddWithValue("@guardian_contact_no", ds.Tables[3].Rows[l]["guardian_contact_no"].ToString());
                            con.Open();
                            cmd8.ExecuteNonQuery();
                            con.Close();
                        }
                    }
                }

            }



            // Also returned when the first sheet was not recognized and nothing was inserted.
            return true;
        }



        /// <summary>
        /// Maps the four sheet names written by the export methods to database table names. Any
        /// other name yields a value that neither check in StoreInDB matches.
        /// </summary>
        string tblNames(string tblName)
        {
            if (tblName == "Student Details")
            {
                return "tbl_student_master";
            }

            else if (tblName == "Parent Details")
            {
                return "tbl_parent_detail";
            }
            else if (tblName == "Sibling Details")
            {
                return "tbl_sibling_detail";
            }
            else if (tblName == "Guardian Details")
            {
                return "tbl_guardians_detail";
            }
            else
            {
                // Returned for any unknown sheet name; StoreInDB then skips that block.
                return "Bot Found";
            }

        }
    }



}

/*
 * Carries three selection values: standard_id and class_id as strings, and gr_no as an integer.
 */
using System.ComponentModel.DataAnnotations;


namespace SMS.BO
{
     public class ExportImportInformationBO
    {
        public string standard_id { get; set; }

        public string class_id { get; set; }

        public int gr_no { get; set; }

       
    }
}

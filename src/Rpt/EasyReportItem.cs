/*
 * Carries what a simple report needs: title, header, footer, field list, data set and output file
 * name, filled through the full constructor or property by property.
 */
using System;
using System.Collections;
using System.Data;

namespace TelleLia.Rpt
{
  [Serializable]
    public class EasyReportItem
    {
        public EasyReportItem()
        { }
        /// <summary>
        /// Stores the arguments as given; the DataSet and ArrayList are kept by reference.
        /// </summary>
        public EasyReportItem(ArrayList FieldList, string Title, string Header, string Footer, DataSet Ds, string FileName)
        {
            this.FieldList = FieldList;
            this.Title = Title;
            this.Header = Header;
            this.Footer = Footer;
            this.DataSet = Ds;
            this.FileName = FileName;
        }
        public string Title { get; set; }
        public string Header { get; set; }
        public string Footer { get; set; }
        public DataSet DataSet { get; set; }
        public ArrayList FieldList { get; set; }
        public string FileName { get; set; }
    }
}

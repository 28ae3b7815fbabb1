/*
 * Plain data holder whose four values, including an integer Checked and a separate
 * AttachmentIndex, are set together by one constructor.
 */
using System;

namespace VellaVan.Models
{
   public class BulkAttachment
    {
        public int Index { get; set; }
        public String Name { get; set; }
        public int Checked { get; set; }

        public int AttachmentIndex { get; set; }

        /// <summary>
        /// Parameter names shadow the properties, so each assignment needs the this. prefix to
        /// reach the property.
        /// </summary>
        public BulkAttachment(int Index,String Name,int Checked,int AttachmentIndex)
        {
            this.Index = Index;
            this.Name = Name;
            this.Checked = Checked;
            this.AttachmentIndex = AttachmentIndex;
        }
    }
}

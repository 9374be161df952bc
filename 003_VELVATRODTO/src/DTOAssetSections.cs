/*
 * Holds an asset's ids, code, rego and error text together with its list of sections, and Dispose
 * tears that list down.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace VELVATRO.DTO
{
     public  class DTOAssetSections
    {
        public DTOAssetSections()
        {          
        }

        public int AssetId { get; set; }
        public int AssetRecordTypeId { get; set; }

        public string Code { get; set; }

        public string Rego { get; set; }

        public string ErrMsg { get; set; }

        public List<DTOSection> sections = new List<DTOSection>();
        
        #region Implement IDisposable
        /// <summary>
        /// Disposes each section, then clears the list and sets the field to null, so anything that
        /// reads sections afterwards must check for null.
        /// </summary>
        public void Dispose()
        {
            foreach (DTOSection  section in this.sections)
            {
                section.Dispose();
            }
            sections.Clear();
            sections = null;
        }
        #endregion Implement IDisposable

    

    }
}

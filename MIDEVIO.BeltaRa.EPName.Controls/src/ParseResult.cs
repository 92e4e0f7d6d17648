/*
 * Collects what a parse found: one chosen model per option type, any chosen craft values, a
 * rough-part flag and free-text messages. Success depends only on the eight single-option
 * properties; CraftValueList, IsRoughPart and Messages never affect it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace MIDEVIO.BeltaRa.EPName.Controls
{
	  [ComVisible(false)]
    public class ParseResult
    {
		#region Property:Category
		public Models.Category Category { get; set; }

        #endregion

        #region Property:Product
        public Models.Product Product { get; set; }

        #endregion

        #region Property:PaperItem
        public Models.PaperItem PaperItem { get; set; }

        #endregion
        #region Property:SizeItem
        public Models.SizeItem SizeItem { get; set; }

        #endregion

        #region Property:Quantity
        public Models.Quantity Quantity { get; set; }

        #endregion

        #region Property:FaceType
        public Models.FaceType FaceType { get; set; }

        #endregion

        #region Property:CellCount

        public Models.CellCount CellCount { get; set; }

        #endregion


        #region Property:PieceCount

        public Models.PieceCount PieceCount { get; set; }

        #endregion

        #region Property:CraftValueList
        /// <summary>
        /// Created in the constructor and only replaceable privately, so it is never null; callers
        /// add to it.
        /// </summary>
        public List<Models.CraftValue> CraftValueList { get; private set; }

        #endregion

        #region Property:IsRoughPart
        public bool IsRoughPart { get; set; }

        #endregion

        #region Property:Success

        public bool Success
        {
            // All eight, from Category through PieceCount, must be set; any one null makes the
            // result fail, and the value is recomputed on each read rather than stored.
            get { return this.Category != null && this.Product != null &&
                this.PaperItem != null && this.SizeItem != null &&
                this.Quantity != null && this.FaceType != null &&
                this.CellCount != null && this.PieceCount != null; }
        }

        #endregion

        #region Property:Messages
        /// <summary>
        /// Like CraftValueList, created empty in the constructor, so adding a message needs no null
        /// check.
        /// </summary>
        public List<string> Messages { get; private set; }

        #endregion

        #region Section:ctor

        public ParseResult()
        {
            this.Messages = new List<string>();
            this.CraftValueList = new List<Models.CraftValue>();
        }
        #endregion
    }
}

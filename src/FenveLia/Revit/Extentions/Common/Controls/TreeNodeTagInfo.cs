/*
 * Stores Revit element ids for a category, an optional family and a type, along with a preview
 * bitmap and a NoImage flag, all as freely settable properties that this class itself never reads.
 */
using Autodesk.Revit.DB;
using System.Drawing;

namespace FenveLia.Revit.Extentions.Common.Controls
{
    public class TreeNodeTagInfo
    {
        /// <summary>
        /// Neither constructor sets this, so it starts false even when the image passed in is null.
        /// </summary>
        public bool NoImage { get; set; }
        /// <summary>
        /// Leaves FamilyId null, so anything reading FamilyId must handle its absence.
        /// </summary>
        public TreeNodeTagInfo(
         ElementId catId
        , ElementId typeId
        , Bitmap image)
        {
            _categoryId = catId;
            _typeId = typeId;
            _previewImage = image;
        }
        /// <summary>
        /// All three ids share the ElementId type, so a call that swaps the family and type
        /// arguments still compiles.
        /// </summary>
        public TreeNodeTagInfo(
        ElementId catId
       , ElementId famId
       , ElementId typeId
       , Bitmap image)
        {
            _categoryId = catId;
            _typeId = typeId;
            _familyId = famId;
            _previewImage = image;
        }

        private ElementId _typeId;
        public ElementId TypeId
        {
            get { return _typeId; }
            set { _typeId = value; }
        }

        private ElementId _familyId;

        public ElementId FamilyId
        {
            get { return _familyId; }
            set { _familyId = value; }
        }
        private System.Drawing.Bitmap _previewImage;

        public System.Drawing.Bitmap PreviewImage
        {
            get { return _previewImage; }
            set { _previewImage = value; }
        }

        private ElementId _categoryId;

        public ElementId CategoryId
        {
            get { return _categoryId; }
            set { _categoryId = value; }
        }

    }

}

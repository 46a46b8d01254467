/*
 * Keeps a record of each list view row for reordering fields, translates three known group names
 * when the UI language is not English, and sorts records back into their default positions. Each
 * record pairs a list view item with its current index, default index and checked state. The
 * comparer orders records by default index alone.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;
using System.Drawing;
using static Ac.Mui.Localization;
using System.Collections;

namespace FenveLia.Revit.Extentions.Common.Controls
{
    public class ListViewFieldsOrderListClass
    {
        public ListViewItem clone;
        public int currentIndex;
        public int defaultIndex;
        public bool check;

        public ListViewFieldsOrderListClass(
            ListViewItem clone,
            int currentIndex,
            int defaultIndex,
            bool check)
        {
            this.clone = clone;
            this.currentIndex = currentIndex;
            this.defaultIndex = defaultIndex;
            this.check = check;
        }
    }

    public class ListViewFieldsTranslation
    {
        public static string TranslateGroupField(string value)
        {
            // With Language set to "en", or a value other than the three names, the input comes
            // back unchanged.
            if (Language != "en")
            {
                if (value == "Identity Data")
                {
                    return GetString("labelIdentityData", "Identity Data.");
                }
                else if (value == "Other")
                {
                    return GetString("labelOther", "Other.");
                }
                else if (value == "Graphics")
                {
                    return GetString("labelGraphics", "Graphics.");
                }
            }
            return value;
        }
    }

    public class ListViewItemSorterForDefaultIndexes : IComparer<ListViewFieldsOrderListClass>
    {
        public int Compare(ListViewFieldsOrderListClass index1, ListViewFieldsOrderListClass index2)
        {
            // Only defaultIndex decides the order, so currentIndex and check have no effect, and a
            // null record would throw.
            return index1.defaultIndex.CompareTo(index2.defaultIndex);
        }
    }

}

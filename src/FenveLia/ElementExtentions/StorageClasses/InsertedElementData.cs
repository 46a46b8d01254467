/*
 * Keeps a list of records, each pairing a related Revit element with an inserted element; records
 * can be added from two elements or as a ready item, and removed by the inserted element's
 * UniqueId.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace FenveLia.ElementExtentions.StorageClasses
{
    public class InsertedElementData
    {
        public List<InsertedElementDataItem> Items;

        public InsertedElementData()
        {
            Items = new List<InsertedElementDataItem>();
        }

        public InsertedElementDataItem AddItem(Element RelatedElement, Element InsertedElement)
        {
            InsertedElementDataItem item = new InsertedElementDataItem();
            item.RelatedElement = RelatedElement;
            item.InsertedElement = InsertedElement;
            // Routes through the item overload so a nulled Items list is recreated first.
            AddItem(item);
            return item;
        }

        public void AddItem(InsertedElementDataItem item)
        {
            // Items is a public field, so outside code can set it to null after construction.
            if (Items == null) { Items = new List<InsertedElementDataItem>(); }
            Items.Add(item);
        }

        public void Delete(Element Inserted)
        {
            if (Items != null)
            {
                foreach (var item in Items)
                {
                    // Elements are compared by UniqueId, not by reference, and only the first
                    // matching record is removed.
                    if (item.InsertedElement.UniqueId == Inserted.UniqueId)
                    {
                        Items.Remove(item);
                        // Returning straight after Remove ends the foreach before it advances over
                        // the changed list, which would otherwise throw.
                        return;
                    }
                }
            }
        }
    }
}

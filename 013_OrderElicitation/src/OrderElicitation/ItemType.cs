/*
 * Holds a named item type with an optional parent, a hashtable of answers and a list of child
 * types. Name and parent are fixed at construction and exposed read-only.
 */
using System.Collections;

namespace OrderElicitation
{
    public class ItemType
    {
        private ItemType parentType;
        private string name;
        private Hashtable answers = new Hashtable();
        private ArrayList childTypes;
        
        public ItemType ParentType
        {
            get { return this.parentType; }
        }

        public string Name
        {
            get { return this.name; }
        }

        public Hashtable Answers
        {
            get { return this.answers; }
        }

        public ArrayList ChildTypes
        {
            get { return this.childTypes; }
        }

        /// <summary>
        /// Nothing is checked, so a null parent is accepted; the new type is not added to the
        /// parent's child list.
        /// </summary>
        public ItemType(string name, ItemType parentType) {
            this.name = name;
            this.parentType = parentType;
        }

        public static void init(ItemTypeInfo iti) {

        }

    }
}

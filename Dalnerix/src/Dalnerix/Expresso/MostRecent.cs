/*
 * Keeps a list of strings ordered newest first, capped at a capacity that defaults to 10. Add
 * moves an existing entry to the front, or inserts a new one there and drops the oldest when the
 * cap is exceeded. Lowering Capacity trims the tail at once. ShortenName trims a long string for
 * display by keeping its start and end.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Dalnerix.Expresso
{
    public class MostRecent
    {
        /// <summary>
        /// Index 0 holds the newest entry; Add removes an equal string before reinserting it, so
        /// entries added through Add stay unique.
        /// </summary>
        ArrayList MRUList;
        public string this[int index]
        {
            get {
                // An index out of range yields null instead of throwing.
                if (index >= 0 && index < MRUList.Count)
                {
                    return (string)MRUList[index];
                }
                else
                {
                    return null;
                }
            }
        }
        public int Count {
            get {
                return MRUList.Count;
            }
        }
        int capacity = 10;
        public int Capacity
        {
            get
            {
                return capacity;
            }
            set
            {
                capacity = value;
                // Drops entries past the new capacity, oldest first; 12 entries with capacity 5
                // keep indexes 0 to 4.
                if (MRUList.Count > capacity)
                {
                    MRUList.RemoveRange(capacity, MRUList.Count - capacity);
                }
            }
        }
        public MostRecent()
        {
            MRUList = new ArrayList();
        }
        public void Add(String Name)
        {
            if (MRUList.Contains(Name))
            {
                MRUList.Remove(Name);
                MRUList.Insert(0, Name);
            }
            else
            {
                MRUList.Insert(0, Name);
                // One removal is enough because this insert grows the list by only one past a cap
                // it already met.
                if (MRUList.Count > Capacity)
                {
                    MRUList.RemoveAt(MRUList.Count - 1);
                }
            }
        }

        public void AddRange(String[] names)
        {
            foreach (string name in names)
            {
                Add(name);
            }
        }

        public void Reverse(int index, int count)
        {
            MRUList.Reverse(index, count);
        }

        public void Reverse()
        {
            MRUList.Reverse();
        }

        public void Clear()
        {
            MRUList.Clear();
        }

        public void Remove(String Name)
        {
            if (MRUList.Contains(Name))
            {
                MRUList.Remove(Name);
            }
        }

        public string[] GetNames()
        {
            string[] names = new string[MRUList.Count];
            for (int i = 0; i < MRUList.Count; i++)
            {
                names[i] = (string)MRUList[i];
            }
            return names;
        }

        public string[] GetNamesReverse()
        {
            string[] names = new string[MRUList.Count];
            for (int i = 0; i < MRUList.Count; i++)
            {
                // Fills from the oldest entry, so names[0] is the least recent.
                names[i] = (string)MRUList[MRUList.Count - i - 1];
            }
            return names;
        }

        public static String ShortenName(String name, int length)
        {
            if (length < 10)
            {
                length = 10;
            }
            else if (length > 150)
            {
                length = 150;
            }
            if (name.Length > length)
            {
                // Keeps the first 3 and last length-6 characters, so the result is exactly length
                // long; a 20-character name at length 10 becomes its first 3, "...", and its last
                // 4.
                return name.Substring(0, 3) + "..." + name.Substring(name.Length - length + 6);
            }
            else
            {
                return name;
            }
        }
    }
}

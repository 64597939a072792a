/*
 * A dictionary that also keeps the order of its entries, adding insert, remove and access by
 * position.
 */
using System.Collections;

namespace LitJson
{
    public interface IOrderedDictionary : IDictionary
    {
        new IDictionaryEnumerator GetEnumerator();
        void Insert(int index, object key, object value);
        void RemoveAt(int index);

        object this[int index] { get; set; }
    }
}

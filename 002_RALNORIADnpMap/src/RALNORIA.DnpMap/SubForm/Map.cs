/*
 * Keeps a one-to-one pairing between two key types. Two dictionaries are filled together, so
 * Forward finds a T2 by its T1 and Reverse finds the T1 by its T2.
 */
using System.Collections.Generic;

namespace RALNORIA.DnpMap.SubForm
{
    public class Map<T1, T2>
    {
        Dictionary<T1, T2> _forward = new Dictionary<T1, T2>();
        Dictionary<T2, T1> _reverse = new Dictionary<T2, T1>();

        // 建構時接成員變數
        public Map()
        {
            this.Forward = new Indexer<T1, T2>(_forward);
            this.Reverse = new Indexer<T2, T1>(_reverse);
        }

        // 只用來加入對應的方法
        public void Add(T1 t1, T2 t2)
        {
            // A repeated t1 throws before either dictionary changes. A repeated t2 alone throws
            // after t1 has already been added to the forward dictionary.
            _forward.Add(t1, t2);
            _reverse.Add(t2, t1);
        }

        // 可公開存取的兩個索引器
        public Indexer<T1, T2> Forward { get; private set; }
        public Indexer<T2, T1> Reverse { get; private set; }

        public class Indexer<T3, T4>
        {
            private Dictionary<T3, T4> _dictionary;
            public Indexer(Dictionary<T3, T4> dictionary)
            {
                _dictionary = dictionary;
            }

            public T4 this[T3 index]
            {
                get { return _dictionary[index]; }
                set { _dictionary[index] = value; }
            }
        }
    }
}

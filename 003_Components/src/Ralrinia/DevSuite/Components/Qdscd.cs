/*
 * Implements IQPartCollection over a fixed array. It either wraps a given array directly or copies
 * a contiguous slice of another collection. Indexing and Count are reachable only through the
 * interface. Contains and IndexOf search linearly by reference.
 */
namespace Ralrinia.DevSuite.Components
{
    #region Using Directives


    #endregion

    #region Part Collection

    internal class Qdscd : IQPartCollection
    {
        public Qdscd(
            IQPartCollection parts,
            int startIndex,
            int count)
        {
            this.m_Parts = new IQPart[count];
            // Copies parts[startIndex] through parts[startIndex + count - 1]; for example,
            // startIndex 2 and count 3 copy source items 2, 3 and 4 into slots 0 to 2.
            for (int x = startIndex, y = 0; x < startIndex + count; x++, y++)
                this.m_Parts[y] = parts[x];
        }

        public Qdscd(params IQPart[] parts)
        {
            // A caller-supplied array is kept, not copied, so later changes to it show through
            // this collection.
            this.m_Parts = parts;
        }
        IQPart IQPartCollection.this[int index]
        {
            get { return this.m_Parts[index]; }
        }

        int IQPartCollection.Count
        {
            get { return this.m_Parts.Length; }
        }

        public bool Contains(IQPart p)
        {
            return IndexOf(p) >= 0;
        }

        /// <summary>
        /// Returns the first index holding the same reference, or -1 when the part is absent.
        /// </summary>
        public int IndexOf(IQPart p)
        {
            for (int x = 0; x < this.m_Parts.Length; x++)
            {
                if (this.m_Parts[x] == p)
                {
                    return x;
                }
            }
            return -1;
        }

        private IQPart[] m_Parts;
    }

    #endregion
}

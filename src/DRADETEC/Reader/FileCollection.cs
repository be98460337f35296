/*
 * A list of File objects that only internal code can fill, either one at a time or by copying
 * another collection. Public callers read items by index.
 */
namespace DRADETEC.Reader
{
    using System.Collections;

    public class FileCollection : CollectionBase
    {
        internal FileCollection()
        {
        }

        internal void AddFile(File f)
        {
            base.List.Add(f);
        }

        internal void AddAll(FileCollection f)
        {
            // Appends the other collection's items by reference and in their order, leaving the
            // source collection unchanged.
            IEnumerator enumerator = f.GetEnumerator();
            while (enumerator.MoveNext())
            {
                File current = (File) enumerator.Current;
                base.List.Add(current);
            }
        }

        public File this[int index] =>
            (File) base.List[index];
    }
}

/*
 * Wraps a managed value in a Java.Lang.Object for Java-typed APIs.
 */
namespace GallaZa
{
    public class JavaContainer<TData> : Java.Lang.Object
    {
        public TData Data { get; private set; }

        public JavaContainer(TData data)
        {
            Data = data;
        }
    }
}

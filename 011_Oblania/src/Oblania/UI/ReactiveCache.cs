namespace Oblania.UI
{
    /// <summary>
    /// One cached form of a value and whether it still holds: storing a value makes it valid, and
    /// the owner marks it invalid when another form changes.
    /// </summary>
    public class ReactiveCache<T>
    {
        private T value;

        public bool IsValid { get; set; }

        public T Value
        {
            get { return value; }
            set
            {
                this.value = value;
                IsValid = true;
            }
        }
    }
}

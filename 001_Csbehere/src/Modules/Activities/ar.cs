namespace Csbehere.Modules.Activities
{
    /// <summary>
    /// An item with the text a list shows for it (the null item too, e.g. "no category").
    /// </summary>
    public class ar<T, TText>
    {
        public T Item { get; private set; }
        public TText Text { get; private set; }

        public static ar<T, TText> create(T item, TText text) => new ar<T, TText> { Item = item, Text = text };

        public override string ToString() => Text?.ToString();
    }
}

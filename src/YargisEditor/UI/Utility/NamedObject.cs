/*
 * Pairs a value with a display label, both fixed at construction. ToString returns the label, so
 * any control that lists items by calling ToString shows the label instead of the value.
 */
namespace YargisEditor.UI.Utility
{
    public sealed class NamedObject<T>
    {
        private T backing;
        private string display;

        public NamedObject(T backing,string display)
        {
            this.BackingObject = backing;
            this.DisplayName = display;
        }

        public T BackingObject
        {
            get { return this.backing; }
            private set { this.backing = value; }
        }

        public string DisplayName
        {
            get { return this.display; }
            private set { this.display = value; }
        }

        public override string ToString()
        {
            return this.DisplayName;
        }
    }
}

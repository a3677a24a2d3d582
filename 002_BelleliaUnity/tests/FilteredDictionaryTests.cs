/*
 * Checks a FilteredDictionary that follows a ReadWriteDictionary source through the Speaking
 * predicate. View subscribes and logs each event in _events as "+key", "-key" or "~key.Property".
 * A "?" after a removal would mean the view had already dropped the key when BeforeKeyRemoved
 * fired. Building the view before or after the source is filled lets tests tell initial copying
 * apart from followed changes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using BelleliaUnity.Common;
using Xunit;

public class FilteredDictionaryTests
{
    class Speaker : IKeyedItemNotifyPropertyChanged<string>
    {
        bool _speaking;

        public Speaker(string key, bool speaking = false)
        {
            Key = key;
            _speaking = speaking;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Key { get; }

        public bool Speaking
        {
            get => _speaking;
            set
            {
                _speaking = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Speaking)));
            }
        }
    }

    readonly ReadWriteDictionary<string, Speaker, Speaker> _source = new ReadWriteDictionary<string, Speaker, Speaker>();
    readonly List<string> _events = new List<string>();

    FilteredDictionary<string, Speaker> View()
    {
        var view = new FilteredDictionary<string, Speaker>(_source, (key, s) => s.Speaking);
        view.AfterKeyAdded += (s, e) => _events.Add("+" + e.Key);
        // ContainsKey inside the handler shows whether the view raises before it removes.
        view.BeforeKeyRemoved += (s, e) => _events.Add("-" + e.Key + (view.ContainsKey(e.Key) ? "" : "?"));
        view.AfterValueUpdated += (s, e) => _events.Add("~" + e.Key + "." + e.PropertyName);
        return view;
    }

    [Fact]
    public void ViewFollowsAddsAndRemovesOfTheSource()
    {
        var view = View();
        var bob = new Speaker("bob", true);
        _source["bob"] = bob;
        _source["ann"] = new Speaker("ann");
        // Ann is silent, so only bob is enumerated.
        Assert.Equal(new[] { bob }, view);
        Assert.Same(bob, view["bob"]);

        _source.Remove("bob");
        _source.Remove("ann");
        // After removal the view no longer reacts to bob, so nothing more is logged for him.
        bob.Speaking = true;
        // Removing ann raises nothing because she never passed the filter.
        Assert.Equal(new[] { "+bob", "-bob" }, _events);
        Assert.Equal(0, view.Count);
    }

    [Fact]
    public void ConstructorCopiesOnlyMatchingEntries()
    {
        _source["ann"] = new Speaker("ann");
        _source["bob"] = new Speaker("bob", true);
        var view = View();
        Assert.Equal(new[] { "bob" }, view.Keys);
        // Copying matching entries at construction raises no events.
        Assert.Empty(_events);
    }

    [Fact]
    public void DuplicateAddRaisesOneEvent()
    {
        // A source listener running first admits bob through an update before the add reaches the view.
        _source.AfterKeyAdded += (s, e) => _source[e.Key].Speaking = true;
        var view = View();
        var bob = new Speaker("bob");
        _source["bob"] = bob;
        // Assigning the same reference again returns early in the source, so it raises nothing.
        _source["bob"] = bob;
        // Both the update and the add reach the view for bob, but it raises "+bob" only once.
        Assert.Equal(new[] { "+bob" }, _events);
        Assert.Equal(1, view.Count);
    }

    [Theory]
    [InlineData(false, true, "+bob", 1)]
    [InlineData(true, false, "-bob", 0)]
    [InlineData(true, true, "~bob.Speaking", 1)]
    [InlineData(false, false, null, 0)]
    public void UpdateMovesKeyAcrossTheFilter(bool before, bool after, string raised, int count)
    {
        var bob = new Speaker("bob", before);
        _source["bob"] = bob;
        // The view is built after bob is stored, so his starting state is copied silently and only
        // the change is logged. False to true adds, true to false removes, true to true is an
        // update, and false to false stays outside.
        var view = View();
        bob.Speaking = after;
        Assert.Equal(raised == null ? new string[0] : new[] { raised }, _events);
        Assert.Equal(count, view.Count);
    }
}

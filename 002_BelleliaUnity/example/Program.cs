/*
 * Walks a FilteredDictionary of speaking participants through changes to its ReadWriteDictionary
 * source. Each Step performs one change and prints the view's keys, and the view's event handlers
 * print in between as they fire. It then calls ClientCallbacks.log once and prints the settings of
 * a default and a configured TestAccessTokenServer.
 */
using System;
using System.ComponentModel;
using BelleliaUnity;
using BelleliaUnity.Common;
using BelleliaUnity.Private;
using BelleliaUnity.Test;

var participants = new ReadWriteDictionary<string, Participant, Participant>();
// The predicate reads only IsSpeaking, so a participant's membership changes when that property is
// raised.
var speaking = new FilteredDictionary<string, Participant>(participants, (key, p) => p.IsSpeaking);
speaking.AfterKeyAdded += (s, e) => Console.WriteLine($"  event AfterKeyAdded {e.Key}");
speaking.BeforeKeyRemoved += (s, e) => Console.WriteLine($"  event BeforeKeyRemoved {e.Key}");
speaking.AfterValueUpdated += (s, e) => Console.WriteLine($"  event AfterValueUpdated {e.Key}.{e.PropertyName}");

void Show() => Console.WriteLine($"speaking: [{string.Join(", ", speaking.Keys)}]");
void Step(string what, Action change)
{
    Console.WriteLine("> " + what);
    change();
    Show();
}

Show();
// Alice is silent, so no event fires and the view stays empty.
Step("add alice (silent)", () => participants["alice"] = new Participant("alice"));
Step("add bob (speaking)", () => participants["bob"] = new Participant("bob") { IsSpeaking = true });
// This property change moves alice in, raising AfterKeyAdded rather than AfterValueUpdated.
Step("alice starts speaking", () => participants["alice"].IsSpeaking = true);
Step("bob stops speaking", () => participants["bob"].IsSpeaking = false);
// Alice is in the view, so BeforeKeyRemoved fires for her.
Step("remove alice", () => participants.Remove("alice"));

new ClientCallbacks().log(vx_log_level.log_error, "engine", "native error text");
Console.WriteLine("ClientCallbacks.log(log_error, ...) returned; the message was dropped");

foreach (IAccessTokenServer server in new IAccessTokenServer[]
{
    new TestAccessTokenServer(),
    new TestAccessTokenServer("my_issuer", "my_key", TimeSpan.FromMinutes(10))
})
{
    Console.WriteLine($"token server: issuer={server.Issuer} key={server.Key} expires after {server.ExpirationTimeSpan}");
}

class Participant : IKeyedItemNotifyPropertyChanged<string>
{
    bool _isSpeaking;

    public Participant(string key)
    {
        Key = key;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public string Key { get; }

    public bool IsSpeaking
    {
        get => _isSpeaking;
        set
        {
            _isSpeaking = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSpeaking)));
        }
    }
}

/*
 * Checks small library pieces: that ClientCallbacks.log accepts any level without throwing, the
 * defaults and given values of TestAccessTokenServer, how the pointer wrappers pass on their
 * address, and enum values.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using BelleliaUnity;
using BelleliaUnity.Private;
using BelleliaUnity.Test;
using Xunit;

public class LibraryTests
{
    [Fact]
    public void ClientCallbacksLogDropsEveryLevel()
    {
        var callbacks = new ClientCallbacks();
        // The cast 99 lies outside the defined levels, so the loop also covers an unknown level.
        foreach (var level in Enum.GetValues<vx_log_level>().Append((vx_log_level)99))
        {
            Assert.Null(Record.Exception(() => callbacks.log(level, null, "message")));
        }
    }

    [Fact]
    public void TestAccessTokenServerHasDefaultsOrGivenValues()
    {
        IAccessTokenServer server = new TestAccessTokenServer();
        Assert.Equal(("sample_static", "YOUR_SECRET_KEY", TimeSpan.FromSeconds(300)), (server.Issuer, server.Key, server.ExpirationTimeSpan));
        // A null key and a zero lifetime are kept as given, with no checks.
        server = new TestAccessTokenServer("issuer", null, TimeSpan.Zero);
        Assert.Equal(("issuer", null, TimeSpan.Zero), (server.Issuer, server.Key, server.ExpirationTimeSpan));
    }

    [Fact]
    public void PointerWrappersHandOnTheirAddress()
    {
        // A null wrapper gives a HandleRef holding IntPtr.Zero.
        Assert.Equal(IntPtr.Zero, SWIGTYPE_p_int.getCPtr(null).Handle);
        var wrapper = new SWIGTYPE_p_p_vx_accept_rule((IntPtr)0x1234, false);
        HandleRef handle = SWIGTYPE_p_p_vx_accept_rule.getCPtr(wrapper);
        Assert.Equal((IntPtr)0x1234, handle.Handle);
        Assert.Same(wrapper, handle.Wrapper);
    }

    [Fact]
    public void EnumsCastByValueAndEventsCountFromOne()
    {
        foreach (MediaState state in Enum.GetValues<MediaState>())
        {
            // Casting each MediaState to TextState keeps its name, so the two enums name each
            // shared value alike.
            Assert.Equal(state.ToString(), ((TextState)state).ToString());
        }
        // EventType values run from 1 to 23 without gaps.
        Assert.Equal(Enumerable.Range(1, 23), Enum.GetValues<EventType>().Select(e => (int)e));
        Assert.Equal(23, (int)EventType.evt_account_archive_query_end);
    }
}

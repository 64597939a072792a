/*
 * Tests the UI event channel. The first three tests call UIEventSystem.Dispose before they use
 * Instance, and they check the strings their callbacks collect. They cover registrations with and
 * without an owner, changes made inside a callback that wait for the next dispatch while a nested
 * dispatch runs at once, and an exception from a callback that leaves the channel usable. The last
 * test opens and closes a ListeningPanel through UIManager after Game.Launch.
 */
using System.Collections.Generic;
using ALTAVEX.Event;
using ALTAVEX.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A panel that listens to an event from the moment it opens.
    /// </summary>
    public class ListeningPanel : UIBasePanel
    {
        /// <summary>
        /// It is static, so it counts across every panel and test; the panel test sets it to zero
        /// first.
        /// </summary>
        public static int s_heard;

        public override void OnOpened(object context)
        {
            base.OnOpened(context);
            // Nothing here unregisters this callback; the panel test expects closing the view to
            // undo it, which leaves the count at 1.
            RegistUIEvent(UIEventID.TEST, (eventID, param) => s_heard++);
        }
    }

    /// <summary>
    /// Registering, dispatching and unregistering on the UI event channel.
    /// </summary>
    public class EventTests
    {
        private class Listener : IEventListener
        {
        }

        private class Param : IEventParam
        {
            public int value;
            public object Subject { get; set; }
        }

        [Fact]
        public void DispatchReachesEachRegisteredCallbackUntilItIsUnregistered()
        {
            UIEventSystem.Dispose();
            List<string> heard = new List<string>();
            System.Action<int, IEventParam> callback = (eventID, param) => heard.Add(eventID + ":" + ((Param)param).value);
            Listener owner = new Listener();
            // The same callback is registered twice for TEST, once with an owner, so one dispatch
            // of 7 yields "1:7" twice; the TEST2 entry must not hear it.
            UIEventSystem.Instance.Regist(UIEventID.TEST, callback);
            UIEventSystem.Instance.Regist(UIEventID.TEST, callback, owner);
            UIEventSystem.Instance.Regist(UIEventID.TEST2, callback);

            UIEventSystem.Instance.Dispatch(UIEventID.TEST, new Param { value = 7 });
            // This removes only the owned registration, so the dispatch of 8 yields a single
            // "1:8".
            UIEventSystem.Instance.Unregist(UIEventID.TEST, callback, owner);
            UIEventSystem.Instance.Dispatch(UIEventID.TEST, new Param { value = 8 });

            Assert.Equal(new[] { "1:7", "1:7", "1:8" }, heard);
        }

        [Fact]
        public void ChangesMadeDuringADispatchTakeEffectAfterIt()
        {
            UIEventSystem.Dispose();
            List<string> heard = new List<string>();
            System.Action<int, IEventParam> late = (eventID, param) => heard.Add("late");
            System.Action<int, IEventParam> once = null;
            once = (eventID, param) =>
            {
                heard.Add("once");
                UIEventSystem.Instance.Unregist(UIEventID.TEST, once);
                UIEventSystem.Instance.Regist(UIEventID.TEST, late);
                UIEventSystem.Instance.Dispatch(UIEventID.TEST2);
            };
            UIEventSystem.Instance.Regist(UIEventID.TEST, once);
            UIEventSystem.Instance.Regist(UIEventID.TEST2, (eventID, param) => heard.Add("nested"));

            // During this dispatch the nested TEST2 dispatch runs at once, but late, which was
            // registered inside once, waits; the next TEST dispatch reaches only late, because
            // once removed itself.
            UIEventSystem.Instance.Dispatch(UIEventID.TEST);
            Assert.Equal(new[] { "once", "nested" }, heard);
            UIEventSystem.Instance.Dispatch(UIEventID.TEST);
            Assert.Equal(new[] { "once", "nested", "late" }, heard);
        }

        [Fact]
        public void ACallbackThatThrowsLeavesTheChannelWorking()
        {
            UIEventSystem.Dispose();
            List<string> heard = new List<string>();
            System.Action<int, IEventParam> failing = null;
            failing = (eventID, param) =>
            {
                UIEventSystem.Instance.Unregist(UIEventID.TEST, failing);
                throw new System.InvalidOperationException("failed");
            };
            UIEventSystem.Instance.Regist(UIEventID.TEST, failing);

            // If the self-removal before the throw had been lost, the dispatch below would throw
            // again instead of recording only "after".
            Assert.Throws<System.InvalidOperationException>(() => UIEventSystem.Instance.Dispatch(UIEventID.TEST));
            UIEventSystem.Instance.Regist(UIEventID.TEST, (eventID, param) => heard.Add("after"));
            UIEventSystem.Instance.Dispatch(UIEventID.TEST);

            Assert.Equal(new[] { "after" }, heard);
        }

        [Fact]
        public void APanelsEventsAreUndoneWhenItCloses()
        {
            Game.Launch();
            ListeningPanel.s_heard = 0;
            // The expected count of 1 needs the opened view to be a ListeningPanel, which is named
            // here by its assembly-qualified name.
            UIManager.Instance.OpenView(ViewID.UIHomeMenu, null, typeof(ListeningPanel).AssemblyQualifiedName);
            UIEventSystem.Instance.Dispatch(UIEventID.TEST);
            UIManager.Instance.CloseView(ViewID.UIHomeMenu);
            UIEventSystem.Instance.Dispatch(UIEventID.TEST);

            Assert.Equal(1, ListeningPanel.s_heard);
        }
    }
}

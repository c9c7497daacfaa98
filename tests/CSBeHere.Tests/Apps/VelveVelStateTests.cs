/*
 * Tests MainWindowState, the terminal window's state machine, against the stub window types. Most
 * tests start from SetNormal, call a transition and then check CurrentState, the chosen button and
 * whether a popup is open. Moves not allowed from the current state are expected to throw.
 */
using System;
using System.Windows.Controls.Primitives;
using JalnoTro;
using VelveVel;
using Xunit;

namespace CSBeHere.Tests.Apps
{
    public class VelveVelStateTests
    {
        private static MainWindowState Normal()
        {
            var state = new MainWindowState();
            state.SetNormal();
            return state;
        }

        /// <summary>
        /// The Tag holds the terminal_buttons row. Its highlight window is either the whole day,
        /// 0–24 h, or absent.
        /// </summary>
        private static ToggleButton Button(bool highlighted)
        {
            // A button highlighted all week long, or never.
            var tb = new terminal_buttons { highlightbegin = highlighted ? TimeSpan.Zero : (TimeSpan?)null, highlightend = highlighted ? TimeSpan.FromHours(24) : (TimeSpan?)null };
            return new ToggleButton { Tag = tb };
        }

        [Theory]
        [InlineData("ButtonProcessed", AppState.TemporaryText)]
        [InlineData("SetTemporaryText", AppState.TemporaryText)]
        [InlineData("FinalizeFailedEnterAdmWindow", AppState.TemporaryText)]
        [InlineData("StopButton", AppState.Normal)]
        [InlineData("TryingToInitialize", AppState.Initializing)]
        public void Transition_from_normal(string action, AppState expected)
        {
            var state = Normal();
            // The transition is found by name, non-public ones included, and called without
            // arguments.
            typeof(MainWindowState).GetMethod(action, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Invoke(state, null);
            Assert.Equal(expected, state.CurrentState);
            // None of these transitions opens a popup.
            Assert.False(state.PopupPresent);
        }

        [Fact]
        public void A_chosen_button_is_kept_until_processed_and_a_popup_button_confirms_the_popup()
        {
            var state = Normal();
            var b = Button(false);
            // The button is held in state.button until ButtonProcessed clears it.
            state.SetButton(b);
            Assert.Equal(AppState.Button, state.CurrentState);
            Assert.Same(b, state.button);
            state.ButtonProcessed();
            Assert.Equal(AppState.TemporaryText, state.CurrentState);
            Assert.Null(state.button);

            var nw = new NextWindow();
            // With a next window open, a chosen button applies to that popup.
            state.SetNextWindow(nw);
            state.SetButton(Button(false));
            Assert.Equal(AppState.NextWindowButton, state.CurrentState);
            Assert.True(state.PopupPresent);
            state.ButtonProcessed();
            // Processing the button confirms the popup by setting its DialogResult to true.
            Assert.True(nw.DialogResult);
            state.FinalizeConfirmedNextWindow();
            Assert.Equal(AppState.TemporaryText, state.CurrentState);
        }

        [Fact]
        public void Choosing_a_highlighted_button_again_returns_to_normal()
        {
            var state = Normal();
            state.SetButton(Button(false));
            // A highlighted button chosen while another is pending cancels the choice.
            state.SetButton(Button(true));
            Assert.Equal(AppState.Normal, state.CurrentState);
            Assert.Null(state.button);
        }

        [Fact]
        public void Wrong_moves_are_refused()
        {
            // This state was never set to normal, only to initializing.
            var state = new MainWindowState();
            state.TryingToInitialize();
            // Assert.Throws matches the exact type, so a derived exception would fail the test.
            Assert.Throws<Exception>(() => state.ButtonProcessed());
            Assert.Throws<Exception>(() => state.SetNextWindow(new NextWindow()));
            Assert.Throws<ArgumentNullException>(() => state.SetButton(null));

            var admin = Normal();
            // While the admin entry window is open, choosing a button is refused.
            admin.SetEnterAdmWindow(new EnterAdmWindow());
            Assert.Throws<Exception>(() => admin.SetButton(Button(false)));
        }
    }
}

/*
 * Checks the undo manager's history rules. Actions run on Do and can then be undone and redone. A
 * new action discards the redo history, and the constructor argument caps how many actions are
 * kept. Failed actions are not recorded, and the key helper maps Ctrl+Z and Ctrl+Y.
 */
using System.Windows.Forms;
using Manager.Util.UndoRedo;
using Xunit;

namespace Manager.Tests.Utilities
{
    public class UndoRedoTests
    {
        /// <summary>
        /// This is the state the actions' delegates change. xUnit creates a new class instance for
        /// each test, so every test starts from "old".
        /// </summary>
        private string text = "old";

        private IUserAction SetText(string newValue)
        {
            string oldValue = text;
            // Captures the current value for undo, and both delegates just assign and report
            // success.
            return new UserActionWithSavedValues<string, string>(newValue, oldValue, v => { text = v; return true; }, v => { text = v; return true; });
        }

        [Fact]
        public void EditIsDoneUndoneAndRedone()
        {
            var manager = new UserActionManager(512);
            manager.Do(SetText("new"));
            Assert.Equal("new", text);

            Assert.True(manager.Undo());
            Assert.Equal("old", text);

            Assert.True(manager.Redo());
            Assert.Equal("new", text);
        }

        [Fact]
        public void CompletedEditIsNotRunAgainButCanBeUndone()
        {
            int runs = 0;
            var manager = new UserActionManager(512);
            manager.Do(new CompletedUserActionWithSavedValues<string>("typed", "before", v => { runs++; text = v; return true; }, v => { runs++; text = v; return true; }));
            // A completed action is recorded without running its do delegate, so runs stays 0
            // until the undo.
            Assert.Equal(0, runs);

            manager.Undo();
            Assert.Equal("before", text);
        }

        [Fact]
        public void NewEditClearsTheRedoHistory()
        {
            var manager = new UserActionManager(512);
            manager.Do(SetText("a"));
            manager.Undo();
            manager.Do(SetText("b"));

            Assert.False(manager.CanRedo);
            Assert.False(manager.Redo());
            Assert.Equal("b", text);
        }

        [Fact]
        public void OldestEditsFallOutBeyondTheCapacity()
        {
            var manager = new UserActionManager(2);
            manager.Do(SetText("1"));
            manager.Do(SetText("2"));
            manager.Do(SetText("3"));

            manager.Undo();
            manager.Undo();
            // With a capacity of 2, the first edit has fallen out, so only "3" and "2" can be
            // undone and text stops at "1".
            Assert.False(manager.Undo());
            Assert.Equal("1", text);
        }

        [Fact]
        public void FailedEditIsNotRecorded()
        {
            var manager = new UserActionManager(512);
            // The do delegate returns false, so nothing enters the undo history.
            manager.Do(new UserActionWithSavedValues<int, int>(1, 0, v => false, v => true));
            Assert.False(manager.CanUndo);
        }

        [Theory]
        [InlineData(Keys.Control | Keys.Z, true, "old")]
        [InlineData(Keys.Control | Keys.Y, true, "new")]
        [InlineData(Keys.Z, false, "new")]
        public void ShortcutKeysUndoAndRedo(Keys keys, bool handled, string expected)
        {
            var manager = new UserActionManager(512);
            manager.Do(SetText("new"));
            // For Ctrl+Y, the edit is undone first so there is something to redo. Plain Z without
            // Control is not handled and leaves text at "new".
            if (keys == (Keys.Control | Keys.Y))
            {
                manager.Undo();
            }

            Assert.Equal(handled, UndoRedoHelper.HandleUndoRedoKeys(keys, manager));
            Assert.Equal(expected, text);
        }
    }
}

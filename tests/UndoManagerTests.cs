/*
 * Drives UndoManager with events that set keys in a shared dictionary, two events to a step. It
 * checks the restored values, the undo and redo flags, how often the status event fires, that the
 * redo history is dropped after a new step, and that Clear empties everything.
 */
using System.Collections.Generic;
using Xunit;

namespace Utils.Tests
{
    public class UndoManagerTests
    {
        /// <summary>
        /// Sets one key of a shared dictionary, as a caller's own event would change its document.
        /// </summary>
        private class SetValueEvent : UndoEventBase
        {
            private Dictionary<string, int> _values;
            private string _key;
            private int _oldValue;
            private int _newValue;

            /// <summary>
            /// Reads the old value before writing, so undo restores it. The key must already exist
            /// or the indexer throws.
            /// </summary>
            public SetValueEvent(Dictionary<string, int> values, string key, int newValue)
            {
                _values = values;
                _key = key;
                _oldValue = values[key];
                _newValue = newValue;
                values[key] = newValue;
            }

            public override void DoUndo()
            {
                _values[_key] = _oldValue;
            }

            public override void DoRedo()
            {
                _values[_key] = _newValue;
            }
        }

        /// <summary>
        /// Both keys start at 0, and each test gets fresh copies.
        /// </summary>
        private Dictionary<string, int> _values = new Dictionary<string, int> { { "a", 0 }, { "b", 0 } };
        private UndoManager _manager = new UndoManager();

        /// <summary>
        /// One step of two events: "a" set to the given value and "b" counted up.
        /// </summary>
        private void _step(int a)
        {
            // Both events that follow join this step, so one Undo reverts both.
            _manager.NewStep();
            _manager.AddEvent(new SetValueEvent(_values, "a", a));
            // b is counted from its current value, so after n steps b equals n.
            _manager.AddEvent(new SetValueEvent(_values, "b", _values["b"] + 1));
        }

        [Fact]
        public void StepsOfSeveralEventsUndoAndRedoInTurn()
        {
            int raised = 0;
            _manager.OnChangeUndoStatus += () => raised++;
            Assert.False(_manager.IsEnableUndo);
            _step(1);
            _step(2);
            // The event fires once per step, not once per event: two steps with four events give
            // 2.
            Assert.Equal(2, raised);

            _manager.Undo();
            // Undoing step 2 reverts both of its events, leaving the values from step 1.
            Assert.Equal(1, _values["a"]);
            Assert.Equal(1, _values["b"]);
            Assert.True(_manager.IsEnableUndo && _manager.IsEnableRedo);
            _manager.Undo();
            Assert.Equal(0, _values["a"]);
            Assert.Equal(0, _values["b"]);
            Assert.False(_manager.IsEnableUndo);

            _manager.Redo();
            _manager.Redo();
            Assert.Equal(2, _values["a"]);
            Assert.Equal(2, _values["b"]);
            Assert.True(_manager.IsEnableUndo);
            Assert.False(_manager.IsEnableRedo);
            // Two undos and two redos add one each, so 2 + 4 = 6.
            Assert.Equal(6, raised);
        }

        [Fact]
        public void NewStepAfterUndoDropsRedoHistory()
        {
            _step(1);
            _step(2);
            _step(3);
            _manager.Undo();
            _manager.Undo();
            // The two undone steps are discarded, so the kept step 1 plus step 4 give a count of
            // 2.
            _step(4);
            Assert.Equal(2, _manager.TotalCount);
            Assert.False(_manager.IsEnableRedo);
            _manager.Undo();
            // Undoing step 4 brings back the state after step 1.
            Assert.Equal(1, _values["a"]);
        }

        [Fact]
        public void ClearEmptiesHistory()
        {
            bool raised = false;
            _step(1);
            // The handler is attached after the step, so only the raise from Clear is seen.
            _manager.OnChangeUndoStatus += () => raised = true;
            _manager.Clear();
            Assert.True(raised);
            Assert.Equal(0, _manager.TotalCount);
            Assert.False(_manager.IsEnableUndo || _manager.IsEnableRedo);
        }
    }
}

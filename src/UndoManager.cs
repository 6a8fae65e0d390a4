/*
 * Keeps a linear undo history of steps, each a batch of events that know how to undo and redo
 * themselves. The manager holds an index to the last applied step. NewStep opens a step that
 * AddEvent then fills, Undo and Redo replay a step and move the index, and every change to the
 * history raises OnChangeUndoStatus.
 */
using System;
using System.Collections.Generic;

namespace Utils
{
    public class UndoManager
    {
        public delegate void ehChangeUndoStatus();
        public event ehChangeUndoStatus OnChangeUndoStatus;

        public bool IsEnableUndo
        {
            get
            {
                // True while the index points at an applied step: with three steps, index 2 allows
                // undo and index -1 does not.
                return (_currentIndex >= 0)
                    &&
                    (_currentIndex <= (_undoSteps.Count - 1));
            }
        }
        public bool IsEnableRedo
        {
            get
            {
                // True when a step exists after the index: with three steps, after one Undo the
                // index is 1 and step 2 can be redone.
                return (_currentIndex + 1 >= 0)
                    &&
                    (_currentIndex + 1 <= (_undoSteps.Count - 1));
            }
        }



        /// <summary>
        /// Index of the last applied step, -1 when none; steps after it are the ones Redo can
        /// replay.
        /// </summary>
        private int _currentIndex = -1;
        private List<UndoStep> _undoSteps = new List<UndoStep>();

        public UndoManager()
        {
            // The empty handler keeps the event non-null, so raising it needs no null check.
            OnChangeUndoStatus += () => { };
            Clear();
        }

        public void Clear()
        {
            _currentIndex = -1;
            _undoSteps.Clear();
            OnChangeUndoStatus();
        }

        public int TotalCount
        {
            get { return _undoSteps.Count; }
        }

        public void NewStep()
        {
            // Drops redo steps past the index first: steps 0 to 2 at index 0 lose 2 and 1, and the
            // new step lands at index 1.
            for (int i = _undoSteps.Count - 1; i > _currentIndex; i--)
            {
                _undoSteps.RemoveAt(i);
            }
            _undoSteps.Add(new UndoStep());
            _currentIndex++;
            OnChangeUndoStatus();
        }

        public void Undo()
        {
            UndoStep step = _getCurrentUndoStep();
            step.Undo();
            _currentIndex--;
            OnChangeUndoStatus();
        }

        public void Redo()
        {
            UndoStep step = _getCurrentRedoStep();
            step.Redo();
            _currentIndex++;
            OnChangeUndoStatus();
        }

        private UndoStep _getCurrentUndoStep()
        {
            if (_currentIndex < 0 || _currentIndex >= _undoSteps.Count)
            {
                return null;
            }
            return _undoSteps[_currentIndex];
        }

        private UndoStep _getCurrentRedoStep()
        {
            int idx = _currentIndex + 1;
            if (idx < 0 || idx >= _undoSteps.Count)
            {
                return null;
            }
            return _undoSteps[idx];
        }

        public void AddEvent(UndoEventBase oneEvent)
        {
            UndoStep step = _getCurrentUndoStep();
            step.AddEvent(oneEvent);
        }
    }

    public class UndoStep
    {
        private List<UndoEventBase> _events = new List<UndoEventBase>();

        public UndoStep()
        {
        }

        public void AddEvent(UndoEventBase oneEvent)
        {
            _events.Add(oneEvent);
        }

        public void Undo()
        {
            foreach (UndoEventBase ev in _events)
            {
                ev.DoUndo();
            }
        }
        public void Redo()
        {
            foreach (UndoEventBase ev in _events)
            {
                ev.DoRedo();
            }
        }

    }

    public abstract class UndoEventBase
    {
        public abstract void DoUndo();
        public abstract void DoRedo();
    }
}

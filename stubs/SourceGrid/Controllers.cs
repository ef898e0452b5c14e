// Stand-in for the SourceGrid grid library (not served by NuGet): controllers, the objects a grid
// or a cell notifies of mouse, key, focus, edit and value events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace SourceGrid.Cells.Controllers
{
    public interface IController
    {
        void OnMouseDown(CellContext sender, MouseEventArgs e);
        void OnMouseUp(CellContext sender, MouseEventArgs e);
        void OnMouseEnter(CellContext sender, EventArgs e);
        void OnMouseLeave(CellContext sender, EventArgs e);
        void OnClick(CellContext sender, EventArgs e);
        void OnDoubleClick(CellContext sender, EventArgs e);
        void OnKeyDown(CellContext sender, KeyEventArgs e);
        void OnKeyUp(CellContext sender, KeyEventArgs e);
        void OnKeyPress(CellContext sender, KeyPressEventArgs e);
        void OnFocusEntering(CellContext sender, CancelEventArgs e);
        void OnFocusEntered(CellContext sender, EventArgs e);
        void OnFocusLeaving(CellContext sender, CancelEventArgs e);
        void OnFocusLeft(CellContext sender, EventArgs e);
        void OnEditStarting(CellContext sender, CancelEventArgs e);
        void OnEditStarted(CellContext sender, EventArgs e);
        void OnEditEnded(CellContext sender, EventArgs e);
        void OnValueChanged(CellContext sender, EventArgs e);
    }

    /// <summary>A controller that does nothing; controllers override the events they handle.</summary>
    public class ControllerBase : IController
    {
        public virtual void OnMouseDown(CellContext sender, MouseEventArgs e) { }
        public virtual void OnMouseUp(CellContext sender, MouseEventArgs e) { }
        public virtual void OnMouseEnter(CellContext sender, EventArgs e) { }
        public virtual void OnMouseLeave(CellContext sender, EventArgs e) { }
        public virtual void OnClick(CellContext sender, EventArgs e) { }
        public virtual void OnDoubleClick(CellContext sender, EventArgs e) { }
        public virtual void OnKeyDown(CellContext sender, KeyEventArgs e) { }
        public virtual void OnKeyUp(CellContext sender, KeyEventArgs e) { }
        public virtual void OnKeyPress(CellContext sender, KeyPressEventArgs e) { }
        public virtual void OnFocusEntering(CellContext sender, CancelEventArgs e) { }
        public virtual void OnFocusEntered(CellContext sender, EventArgs e) { }
        public virtual void OnFocusLeaving(CellContext sender, CancelEventArgs e) { }
        public virtual void OnFocusLeft(CellContext sender, EventArgs e) { }
        public virtual void OnEditStarting(CellContext sender, CancelEventArgs e) { }
        public virtual void OnEditStarted(CellContext sender, EventArgs e) { }
        public virtual void OnEditEnded(CellContext sender, EventArgs e) { }
        public virtual void OnValueChanged(CellContext sender, EventArgs e) { }
    }

    /// <summary>The controllers of a cell or a grid, notified in the order they were added.</summary>
    public class ControllerContainer
    {
        private readonly List<IController> _controllers = new List<IController>();

        public ControllerContainer() { }
        public ControllerContainer(ControllerContainer other) { _controllers.AddRange(other._controllers); }

        public void AddController(IController controller) { if (controller != null && !_controllers.Contains(controller)) _controllers.Add(controller); }
        public void RemoveController(IController controller) { _controllers.Remove(controller); }
        /// <summary>Calls the action on each controller (on a copy, so a controller may change the list).</summary>
        internal void Raise(Action<IController> action)
        {
            foreach (IController c in _controllers.ToArray()) action(c);
        }
    }

    /// <summary>Shows the cell's ToolTipText while the mouse is over the cell.</summary>
    public class ToolTipText : ControllerBase
    {
        public override void OnMouseEnter(CellContext sender, EventArgs e)
        {
            if (sender.Cell != null && !string.IsNullOrEmpty(sender.Cell.ToolTipText)) sender.Grid.ShowToolTip(sender.Cell.ToolTipText);
        }

        public override void OnMouseLeave(CellContext sender, EventArgs e) { sender.Grid.ShowToolTip(null); }
    }

    /// <summary>Raises Executed (sender: the CellContext) when the cell is clicked.</summary>
    public class Button : ControllerBase
    {
        public event EventHandler Executed;

        public override void OnClick(CellContext sender, EventArgs e)
        {
            if (Executed != null) Executed(sender, EventArgs.Empty);
        }
    }

    /// <summary>Keeps the focus from entering the cell (headers).</summary>
    public class Unselectable : ControllerBase
    {
        public static readonly Unselectable Default = new Unselectable();

        public override void OnFocusEntering(CellContext sender, CancelEventArgs e) { e.Cancel = true; }
    }
}

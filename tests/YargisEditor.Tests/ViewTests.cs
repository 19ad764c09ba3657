/*
 * Exercises the editor's View tab, camera and nudge keys, and viewport mouse through
 * EditorHarness. Place puts entities on an empty level, and At checks positions within 0.01 either
 * way. Keys go through Press (down, then up) or Hold, which keeps a key down until the game loop's
 * update shows a change. Mouse input goes through Mouse, Click and Drag, which set the real cursor
 * and the X11 modifier table as well as raising the events. Screen turns a world point into a
 * viewport pixel for the camera Home gives, so the test that uses it presses Home first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Xunit;
using Yargis;
using Yargis.Components;
using YargisEditor.GameSupport;
using YargisEditor.Properties;
using static YargisEditor.Tests.EditorHarness;
using Point = System.Drawing.Point;

namespace YargisEditor.Tests
{
    /// <summary>The View tab, the camera keys, the nudge keys and the viewport mouse, on a level holding placed entities.</summary>
    public class ViewTests
    {
        [Fact]
        public void GridViewSettingsAndOpacitiesGoToTheSessionAndTheSettingsAndComeBackAtTheNextStart()
        {
            Run(editor =>
            {
                // Four grid checkboxes and two opacity dialogs are set from the ribbon, then read
                // back from the session.
                Field<CheckBox>(editor, "checkBoxGrid").Checked = false;
                Field<CheckBox>(editor, "checkBoxGridDetails").Checked = false;
                Field<CheckBox>(editor, "checkBoxGridExtended").Checked = true;
                Field<CheckBox>(editor, "checkBoxGridSnap").Checked = false;
                // Each opacity answer sets the track bar and presses Apply. The dialogs open by
                // calling the ribbon buttons' OnClick directly.
                Expect(FormAnswer<OpacityDialog>(d => { Field<TrackBar>(d, "trackBarOpacity").Value = 10; Field<Button>(d, "buttonApply").PerformClick(); }));
                Call(Field<Control>(editor, "rbbtnGridOpacity"), "OnClick", EventArgs.Empty);
                Expect(FormAnswer<OpacityDialog>(d => { Field<TrackBar>(d, "trackBarOpacity").Value = 5; Field<Button>(d, "buttonApply").PerformClick(); }));
                Call(Field<Control>(editor, "rbbtnGridDetailsOpacity"), "OnClick", EventArgs.Empty);
                // Opened again on 0.6, the dialog shows it unchanged, so Apply keeps it.
                Expect(FormAnswer<OpacityDialog>(d => Field<Button>(d, "buttonApply").PerformClick()));
                Call(Field<Control>(editor, "rbbtnGridOpacity"), "OnClick", EventArgs.Empty);
                // Collision models and Always-mode animation debug turn on the game's
                // DrawSelectionPoints and DrawAnimation flags.
                Field<CheckBox>(editor, "cbEditor_ShowCollisionModels").Checked = true;
                Field<ComboBox>(editor, "cboEditor_ShowAnimationDebug").SelectedIndex = (int)AnimationDebugMode.Always;
                EditorSession s = editor.GetActiveSession();
                // The checkbox values, in the order they were set above, come back in this order
                // of session fields.
                Assert.Equal(new[] { false, false, true, false }, new[] { s.ShowOverlay, s.AllowSnapping, s.DoubleBorders, s.AlignToGrid });
                Assert.Equal(new[] { 0.6f, 0.8f }, new[] { s.LowerFraction, s.UpperFraction });
                Assert.Equal(-8000, s.GetBorderLeft());
                Assert.True(Global.Game.DebugFlags[DebugFlag.DrawSelectionPoints] && Global.Game.DebugFlags[DebugFlag.DrawAnimation]);

                // The next start reads the saved settings into a new level's session.
                Settings.Default.Reload();
                Expect(MessageBoxAnswer(DialogResult.OK));
                editor.InitializeEditor();
                s = editor.GetActiveSession();
                Assert.Equal(new[] { false, false, true, false }, new[] { s.ShowOverlay, s.AllowSnapping, s.DoubleBorders, s.AlignToGrid });
                Assert.Equal(new[] { 0.6f, 0.8f }, new[] { s.LowerFraction, s.UpperFraction });
                Assert.True(Settings.Default.View_ShowCollisionModels);
                Assert.Equal(AnimationDebugMode.Always, Settings.Default.View_ShowAnimationDebug);
                // The overlay draws the selection (with its animation debug when the mode is OnSelect).
                Field<ComboBox>(editor, "cboEditor_ShowAnimationDebug").SelectedIndex = (int)AnimationDebugMode.OnSelect;
                // Place adds a fresh entity at the origin, so there is a selection for the overlay
                // to draw.
                editor.SelectObject(Place(editor, 0, 0));
                s.Draw();
                // After a draw in OnSelect mode the game's DrawAnimation flag reads false, unlike
                // in Always mode above.
                Assert.Equal(AnimationDebugMode.OnSelect, Settings.Default.View_ShowAnimationDebug);
                Assert.False(Global.Game.DebugFlags[DebugFlag.DrawAnimation]);
            });
        }

        [Fact]
        public void CameraButtonsKeysWheelAndPansMoveTheCamera()
        {
            Run(editor =>
            {
                EditorSession s = editor.GetActiveSession();
                // Home moves any camera to (0, 0, 3000).
                s.CurrentCameraLocation = new Vector3(500, 500, 800);
                Press(editor, Keys.Home);
                At(0, 0, 3000, s.CurrentCameraLocation);
                // Panning at height 3000 goes 30 * 3000 / 20000 * 25 = 112.5 units an update.
                Hold(editor, Keys.W, () => s.CurrentCameraLocation.Y != 0);
                Hold(editor, Keys.A, () => s.CurrentCameraLocation.X != 0);
                // W moved Y up by one step and A moved X down by one, 112.5 each.
                At(-112.5f, 112.5f, 3000, s.CurrentCameraLocation);
                // Zoom goes 30 * 30 units an update, with Shift 2 * 30.
                Hold(editor, Keys.R, () => s.CurrentCameraLocation.Z != 3000);
                // R zooms in from 3000 by 900 to 2100. Shift+F zooms out by 60 to 2160, and the
                // minus key zooms out by 900 to 3060.
                Assert.Equal(2100, s.CurrentCameraLocation.Z);
                Hold(editor, Keys.F | Keys.Shift, () => s.CurrentCameraLocation.Z != 2100);
                Assert.Equal(2160, s.CurrentCameraLocation.Z);
                Hold(editor, Keys.OemMinus, () => s.CurrentCameraLocation.Z != 2160);
                Assert.Equal(3060, s.CurrentCameraLocation.Z);
                // One wheel notch, a delta of 120, lowers the camera by 120, from 3060 to 2940.
                Call(editor, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
                Assert.Equal(2940, s.CurrentCameraLocation.Z);
                // Q turns the camera by 0.01 radians an update, so after one update the target
                // leans -sin(0.01) in X.
                Hold(editor, Keys.Q, () => s.Camera.Target.X != s.Camera.Position.X);
                Assert.Equal(-Math.Sin(0.01), s.Camera.Target.X - s.Camera.Position.X, 4);
                // Reset Camera keeps the panned X and Y, puts the height back to 3000 and, after
                // an update, points the view straight down.
                Call(Field<Control>(editor, "rbbtnResetCamera"), "OnClick", EventArgs.Empty);
                At(-112.5f, 112.5f, 3000, s.CurrentCameraLocation);
                Pump(100);
                At(0, 0, -1, s.Camera.Target - s.Camera.Position);

                // Space held: the camera follows the cursor's moves, as it does with the middle button held.
                Point p = new Point(200, 200);
                Cursor.Position = editor.gameViewport.PointToScreen(p);
                Call(editor, "OnKeyDown", new KeyEventArgs(Keys.Space));
                // While Space is down, 40 pixels to the right move the camera 150 units left, 3.75
                // units a pixel at height 3000. The move after Space is let go changes nothing.
                Mouse(editor, "Move", MouseButtons.None, new Point(240, 200));
                Call(editor, "OnKeyUp", new KeyEventArgs(Keys.Space));
                Mouse(editor, "Move", MouseButtons.None, new Point(300, 300));
                At(-262.5f, 112.5f, 3000, s.CurrentCameraLocation);
                // The middle-button drag, 40 pixels down, moves the camera 150 units up in Y, from
                // 112.5 to 262.5.
                Mouse(editor, "Down", MouseButtons.Middle, p);
                Mouse(editor, "Move", MouseButtons.Middle, new Point(200, 240));
                Mouse(editor, "Up", MouseButtons.Middle, new Point(200, 240));
                At(-262.5f, 262.5f, 3000, s.CurrentCameraLocation);

                Entity a = Place(editor, 400, -300), b = Place(editor, -200, 100);
                editor.SelectObject(a);
                // Center on Selection goes to the single selected entity at (400, -300).
                Call(Field<Control>(editor, "rbbtnCenterOnSelection"), "OnClick", EventArgs.Empty);
                At(400, -300, 3000, s.CurrentCameraLocation);
                editor.SelectObjects(new object[] { a, b });
                // D2 centres on the middle of the selection: ((400 - 200) / 2, (-300 + 100) / 2) =
                // (100, -100).
                Press(editor, Keys.D2);
                At(100, -100, 3000, s.CurrentCameraLocation);
                Press(editor, Keys.D3);
                At(0, 0, 9656.854f, s.CurrentCameraLocation);
                // D1 returns to the origin at height 3000, as Home does.
                Press(editor, Keys.D1);
                At(0, 0, 3000, s.CurrentCameraLocation);
            });
        }

        [Fact]
        public void TheViewportTakesTheFocusWhenTheMouseEntersAndHandsItsKeysToTheEditor()
        {
            Run(editor =>
            {
                // Raising OnMouseEnter gives the viewport the focus once events are pumped. A key
                // then pressed on the viewport moves the camera as the editor's own Home key does.
                Call(editor.gameViewport, "OnMouseEnter", EventArgs.Empty);
                Pump(100);
                Assert.True(editor.gameViewport.Focused);
                EditorSession s = editor.GetActiveSession();
                s.CurrentCameraLocation = new Vector3(500, 500, 800);
                Call(editor.gameViewport, "OnKeyDown", new KeyEventArgs(Keys.Home));
                At(0, 0, 3000, s.CurrentCameraLocation);
            });
        }

        [Fact]
        public void NudgeKeysMoveTheSelectionByAStepSnappedToTheGridAndOAndCtrlRWork()
        {
            Run(editor =>
            {
                EditorSession s = editor.GetActiveSession();
                // Placed one unit apart, so that one 100 step lands them at 149 and 150, on either
                // side of the half-grid point, and they snap differently.
                Entity a = Place(editor, 49, 149), b = Place(editor, 50, 150);
                editor.SelectObjects(new object[] { a, b });
                // One grid step (100), then snapped: 149 goes to 100 and 150 to 200 on both axes.
                Hold(editor, Keys.L, () => Location(a).X != 49);
                At(100, 100, 0, Location(a));
                At(200, 200, 0, Location(b));
                Hold(editor, Keys.K, () => Location(a).Y != 100);
                At(100, 0, 0, Location(a));
                // A nudge marks the level modified.
                Assert.True(editor.editorActions.IsModified());
                Field<CheckBox>(editor, "checkBoxGridSnap").Checked = false;
                Hold(editor, Keys.J, () => Location(a).X != 100);
                Hold(editor, Keys.I, () => Location(a).Y != 0);
                At(90, 10, 0, Location(a));

                // O steps through the selection points of one selected entity and wraps.
                var three = new Entity("Three points", new ThreePoints());
                s.Objects.Add(three);
                // One selected entity with three points: two presses of O reach index 2, and a
                // third wraps to 0.
                editor.SelectObject(three);
                Press(editor, Keys.O);
                Press(editor, Keys.O);
                Assert.Equal(2, s.SelectionIndex);
                Press(editor, Keys.O);
                Assert.Equal(0, s.SelectionIndex);

                editor.SelectObjects(new object[] { a, b });
                // Rotation is stored in radians, so X 1 and Y 2 read as 57.29578 and 114.5916
                // degrees, which Ctrl+Alt+R keeps. Z is checked only to lie between 0 and 360.
                a.GetComp<WorldComponent>().World.Rotation = new Vector3(1, 2, 3);
                Press(editor, Keys.R | Keys.Control | Keys.Alt);
                Vector3 turned = a.GetComp<WorldComponent>().World.RotationInDegrees;
                At(57.29578f, 114.5916f, turned.Z, turned);
                Assert.InRange(turned.Z, 0, 360);
                // Ctrl+R without Alt clears the whole rotation to zero.
                Press(editor, Keys.R | Keys.Control);
                Assert.Equal(Vector3.Zero, a.GetComp<WorldComponent>().World.Rotation);
            });
        }

        [Fact]
        public void TheViewportMousePicksBoxSelectsDragsAndTurns()
        {
            Run(editor =>
            {
                EditorSession s = editor.GetActiveSession();
                // Home and one update first, so the camera matches what Screen assumes.
                Press(editor, Keys.Home);
                Pump(100);
                // A big entity (selection box 200 wide) under a small one (50), and two more apart.
                Entity big = Place(editor, -700, 600), small = Place(editor, -700, 600), c = Place(editor, -300, 600), d = Place(editor, -300, 300);
                // A sphere of radius 100 makes big's selection box 200 wide.
                big.Components.Add(new SphereCollisionComponent(100));
                // A plain click where both boxes overlap picks small. With big already selected,
                // the same click keeps big.
                Click(editor, Keys.None, -700, 600);
                Assert.Same(small, s.GetSingleSelectedEntity());
                editor.SelectObject(big);
                Click(editor, Keys.None, -700, 600);
                Assert.Same(big, s.GetSingleSelectedEntity());
                // Ctrl-click adds c. Ctrl-click at (-760, 660) falls inside big's box (X -800 to
                // -600) but outside small's (X -725 to -675), so it takes big back out.
                Click(editor, Keys.Control, -300, 600);
                Assert.Equal(new[] { big, c }, s.SelectedEntities);
                Click(editor, Keys.Control, -760, 660);
                Assert.Equal(new[] { c }, s.SelectedEntities);

                // Left Shift-drag selects what the box holds; with Ctrl too it toggles against the selection.
                Drag(editor, Keys.Shift, MouseButtons.Left, Screen(-800, 700), Screen(-200, 500));
                // The box from (-800, 700) to (-200, 500) holds big, small and c, all at Y 600,
                // but not d at Y 300.
                Assert.Equal(new[] { big, small, c }, s.SelectedEntities);
                // With Ctrl, the box from (-350, 650) to (-250, 250) holds c and d, so c is taken
                // out and d is put in.
                Drag(editor, Keys.Shift | Keys.Control, MouseButtons.Left, Screen(-350, 650), Screen(-250, 250));
                Assert.True(new HashSet<Entity> { big, small, d }.SetEquals(s.SelectedEntities));

                // A double click edits the components of the one selected entity; with two selected it says to pick one.
                editor.SelectObjects(new object[] { c, d });
                // Answers the message box the double click raises when two entities are selected.
                Expect(MessageBoxAnswer(DialogResult.OK));
                Call(editor.gameViewport, "OnDoubleClick", EventArgs.Empty);
                Assert.Equal("960031086", Messages[1]);

                // A left drag past 20 pixels moves the selection with the cursor, snapped to the grid.
                editor.SelectObject(d);
                Point from = Screen(-300, 300);
                // 12 by 15 pixels is about 19.2 pixels from the start, under 20, so d does not
                // move.
                Drag(editor, Keys.None, MouseButtons.Left, from, new Point(from.X + 12, from.Y + 15));
                At(-300, 300, 0, Location(d));
                // Dragged to the pixel of (-110, 430), d lands on the grid at (-100, 400).
                Drag(editor, Keys.None, MouseButtons.Left, from, Screen(-110, 430));
                At(-100, 400, 0, Location(d));
                // A right drag turns the selection toward the cursor: 26.6 degrees below the right, in steps of 45 unless Ctrl is held.
                Point at = Screen(-100, 400);
                // The cursor goes 100 right and 50 down. atan2(50, 100) is 26.6 degrees, which
                // rounds to the 45-degree step below the right, 2π - π/4.
                Drag(editor, Keys.None, MouseButtons.Right, at, new Point(at.X + 100, at.Y + 50));
                Assert.Equal(MathHelper.TwoPi - Math.PI / 4, d.GetComp<WorldComponent>().World.Rotation.Z, 0.0001);
                // With Ctrl held there are no steps, so the angle is 2π - atan2(50, 100) exactly.
                Drag(editor, Keys.Control, MouseButtons.Right, at, new Point(at.X + 100, at.Y + 50));
                Assert.Equal(MathHelper.TwoPi - Math.Atan2(50, 100), d.GetComp<WorldComponent>().World.Rotation.Z, 0.01);
                // With Shift (or nothing selected) it turns the camera.
                Drag(editor, Keys.Shift, MouseButtons.Right, at, new Point(at.X + 50, at.Y));
                Assert.Equal(MathHelper.TwoPi - Math.Atan2(50, 100), d.GetComp<WorldComponent>().World.Rotation.Z, 0.01);
                Pump(100);
                At((float)Math.Sin(0.5), (float)Math.Cos(0.5), 0, s.Camera.Up);
            });
        }

        /// <summary>Where the camera after Home (straight down from (0, 0, 3000), 45 degrees high) shows a world point.</summary>
        private static Point Screen(float x, float y)
        {
            // Looking down from height 3000 with a 45-degree field of view, half the viewport's
            // height spans 3000 · tan(22.5°) ≈ 1242.6 units. For a 600-pixel-high viewport that is
            // 0.2414 pixels a unit, so (-700, 600) lands 169 pixels left of the centre and 145
            // pixels above it.
            var view = Global.Game.GraphicsDevice.Viewport;
            double pixelsPerUnit = view.Height / 2.0 / (3000 * Math.Tan(Math.PI / 8));
            return new Point((int)Math.Round(view.Width / 2.0 + x * pixelsPerUnit), (int)Math.Round(view.Height / 2.0 - y * pixelsPerUnit));
        }

        private static Entity Place(EditorContext editor, float x, float y)
        {
            // Each entity has only a world component at Z 0. The list is refreshed so the editor
            // counts it at once.
            var entity = new Entity("E", CompFactory.World(new Vector3(x, y, 0)));
            editor.GetActiveSession().Objects.Add(entity);
            editor.RefreshObjectList();
            return entity;
        }

        private static Vector3 Location(Entity entity) => entity.GetComp<WorldComponent>().Location;

        private static void At(float x, float y, float z, Vector3 v)
        {
            // Compares component by component within 0.01, so float rounding in the camera and
            // rotation math does not fail a check.
            Assert.Equal(new[] { x, y, z }, new[] { v.X, v.Y, v.Z }, (e, a) => Math.Abs(e - a) < 0.01f);
        }

        private static void Press(EditorContext editor, Keys keys)
        {
            // Suits keys that act once on the press; effects of a held key go through Hold.
            Call(editor, "OnKeyDown", new KeyEventArgs(keys));
            Call(editor, "OnKeyUp", new KeyEventArgs(keys));
        }

        /// <summary>Holds the key down until the game loop's update shows its effect once.</summary>
        private static void Hold(EditorContext editor, Keys keys, Func<bool> done)
        {
            // The loop first catches up the updates it missed while the script ran.
            Pump(50);
            Call(editor, "OnKeyDown", new KeyEventArgs(keys));
            // Five seconds at most. The final assert names the key when its effect never showed.
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!done() && DateTime.Now < end)
            {
                // Pumps in 1 ms steps and stops at the first change, so each Hold gives one
                // update's worth of movement, which the tests' numbers rely on.
                Application.DoEvents();
                Thread.Sleep(1);
            }
            // The key is let go before asserting, so a failure leaves no key down for the rest of
            // the run.
            Call(editor, "OnKeyUp", new KeyEventArgs(keys));
            Assert.True(done(), keys + " did nothing");
        }

        /// <summary>Places the cursor on the viewport point and raises the viewport's mouse event there.</summary>
        private static void Mouse(EditorContext editor, string what, MouseButtons button, Point p)
        {
            // Both the cursor and the event carry the point, so code reading either one sees the
            // same spot.
            Cursor.Position = editor.gameViewport.PointToScreen(p);
            Call(editor.gameViewport, "OnMouse" + what, new MouseEventArgs(button, 1, p.X, p.Y, 0));
        }

        private static void Click(EditorContext editor, Keys modifiers, float x, float y)
        {
            Drag(editor, modifiers, MouseButtons.Left, Screen(x, y), Screen(x, y));
        }

        /// <summary>Presses the button at one point, moves to the other and lets go, with the modifier keys held (as X11 reports them to WinForms).</summary>
        private static void Drag(EditorContext editor, Keys modifiers, MouseButtons button, Point from, Point to)
        {
            // Under Mono on X11, WinForms keeps modifier key state in this table, and the mouse
            // events raised below do not change it.
            object keyboard = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var keyState = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(keyboard);
            // 0x80, the high bit, marks a key as down. Shift and Ctrl are set or cleared to match
            // the modifiers asked for.
            keyState[(int)Keys.ShiftKey] = (byte)((modifiers & Keys.Shift) != 0 ? 0x80 : 0);
            keyState[(int)Keys.ControlKey] = (byte)((modifiers & Keys.Control) != 0 ? 0x80 : 0);
            try
            {
                Mouse(editor, "Down", button, from);
                Mouse(editor, "Move", button, to);
                Mouse(editor, "Up", button, to);
            }
            finally
            {
                // Both are cleared in finally, so a failed step leaves no modifier held for later
                // input.
                keyState[(int)Keys.ShiftKey] = keyState[(int)Keys.ControlKey] = 0;
            }
        }

        /// <summary>A component with three selection points, as a wall has its ends and middle.</summary>
        private class ThreePoints : EntityComponent, IEditorSelectable
        {
            /// <summary>
            /// Three points, so the O key's cycle can be seen to wrap. Moving a point is not used
            /// by any test.
            /// </summary>
            public List<XEL.SelectionPoint> GetSelectionPoints() =>
                new List<XEL.SelectionPoint> { new XEL.SelectionPoint(Vector3.Zero, new Vector3(1, 1, 1)), new XEL.SelectionPoint(Vector3.Up, new Vector3(1, 1, 1)), new XEL.SelectionPoint(Vector3.Down, new Vector3(1, 1, 1)) };

            public void SetSelectionPoint(ref int index, Vector3 location)
            {
            }
        }
    }
}

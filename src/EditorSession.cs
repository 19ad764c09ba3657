using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Yargis;
using YargisEditor.Properties;
using XEL;
using XEL.GUI;
using Yargis.Components;
using DPSF;

public sealed class EditorSession : GameSession {
	private DateTime previousPushTime = DateTime.MinValue;
	private readonly static TimeSpan minPushDelay = TimeSpan.FromMilliseconds(100);
	
	/// <summary>
	/// The index of the SelectionPoint on i.e. a WorldComponent that will be moved around the mouse-cursor.
	/// </summary>
	public int SelectionIndex;
	
	// Mouse Movement
	
	public float NudgeX = 0;
	public float NudgeY = 0;
	
	public float GridSize = 100.0f;
	public bool AlignToGrid = true;
	
	/// <summary>
	/// The speed to use, determines how many Pixels the mouse cursor must move to move one display unit.
	/// </summary>
	private static readonly float StandardMoveSpeed = 10.0f;
	private static readonly float StandardCameraSpeed = 1.0f;
	
	public EntityList SelectedEntities;
	
	public bool ShowOverlay = true;
	public bool DoubleBorders;
	
	public float LowerFraction = 0.33f;
	
	public bool AllowSnapping = true;
	public float UpperFraction = 0.66f;

	public float ZoomSpeed;
	public float PanSpeedX;
	public float PanSpeedY;
	public float RotateSpeed;

	// FIELDS FOR PHYSICAL CAMERA MOVES
	float cameraYawAngle = 0f; // Angle of rotation
	float cameraPitchAngle = 0f; // Angle of rotation
	float cameraRollAngle = 0f; // Angle of rotation
	bool inCameraMove = false;

	// FIELDS FOR MOUSE ROTATION
	public Vector2 DragDelta = Vector2.Zero;
	public Vector2 AccumulatedDrag = Vector2.Zero;


	// ------- METHODS --------------------------------------
	// ---- Initialization ----
	public EditorSession() {
		SelectedEntities = null;
	}
	
	
	// ---- Updates ----
	#region Updates
	public void NudgeSelection() {
		// Check timer here, not the delegate.
		if(previousPushTime + minPushDelay > DateTime.Now) { return; }
		if(NudgeX == 0 && NudgeY == 0) { return; }
		
		if(SelectedEntities != null) {
			float currentMoveSpeed = AlignToGrid ?  GridSize : StandardMoveSpeed;
			foreach(Entity o in SelectedEntities) {
				// Nudging always moves selection point 0 of each entity. It also overwrites
				// SelectionIndex, which later drags, centering and PlaceEntity then use.
				SelectionIndex = 0;
				var selComp = o.GetComp<IEditorSelectable>();
				if(selComp != null) {
					SelectionPoint sp = selComp.GetSelectionPoints()[SelectionIndex];
					Vector3 newCenter = sp.Center;
					
					float xMove = NudgeX * currentMoveSpeed;
					float yMove = NudgeY * currentMoveSpeed;
					
					newCenter.X += xMove;
					newCenter.Y += yMove;

					if(AlignToGrid) {
						// If the DoNotGridAlign setting is off, every point snaps. If it is on,
						// points flagged DoNotGridAlign keep their unsnapped position.
						if(!YargisEditor.Properties.Settings.Default.Grid_EnableDoNotGridAlign || !sp.DoNotGridAlign) {
							newCenter = SnapPointToGrid(newCenter);
						}
					}

					PlaceEntity(o, newCenter.X, newCenter.Y);
				}
			}
		}
		
		previousPushTime = DateTime.Now;
	}

#region Center Object
	/// <summary>
	/// Center the camera on the current object if there's only one.
	/// </summary>
	public void CenterCameraOnSelection() {
		if(GetSingleSelectedEntity() == null) {
			if(SelectedEntities != null) {
				Vector3? averageCenter = this.SelectedEntities.GetCenter();
				if(averageCenter.HasValue) {
					this.CurrentCameraLocation.X = averageCenter.Value.X;
					this.CurrentCameraLocation.Y = averageCenter.Value.Y;
				}
			}
		} else {
			IEditorSelectable ie = GetSingleSelectedEntity().GetComp<IEditorSelectable>();
			if(ie != null) {
				var selPoint = ie.GetSelectionPoints()[SelectionIndex];
				this.CurrentCameraLocation.X = selPoint.Center.X;
				this.CurrentCameraLocation.Y = selPoint.Center.Y;
			}
		}
	}
#endregion
	
	/// <summary>
	/// Move the object with the mouse cursor and snap to the grid if enabled.
	/// </summary>
	public Vector2 DragSelectionTo(Vector2 originalMousePosition) {
		
		MouseState currentMouseState = Mouse.GetState();
		
		Viewport viewport = Global.Game.GraphicsDevice.Viewport;
		// This unprojects against a camera looking straight down at the origin from the current
		// height. Multiplying by Z scales the result to that height. The camera's X and Y are
		// added afterward, so any yaw, pitch or roll is not part of this mapping.
		Vector3 toScreenZero = viewport.Unproject(
			new Vector3(currentMouseState.X + originalMousePosition.X, currentMouseState.Y + originalMousePosition.Y, 0),
			Matrix.CreatePerspectiveFieldOfView(Camera.FieldOfView, Global.Game.GraphicsDevice.Viewport.AspectRatio,
			                                    1.0f, 10000.0f),
			Matrix.CreateLookAt( new Vector3(0,0,this.CurrentCameraLocation.Z), Vector3.Zero, Vector3.Up),
			Matrix.Identity
		) * CurrentCameraLocation.Z;
		
		float newX = toScreenZero.X + CurrentCameraLocation.X;
		float newY = toScreenZero.Y + CurrentCameraLocation.Y;
		
		if(AlignToGrid) {
			Vector2 newMousePos = SnapToGrid(new Vector2(newX, newY));
			newX = newMousePos.X;
			newY = newMousePos.Y;
		}

		if(GetSingleSelectedEntity() != null) {
			Vector3 doNotAlignOffset = Vector3.Zero;
			if(YargisEditor.Properties.Settings.Default.Grid_EnableDoNotGridAlign) {
				IEditorSelectable ie = GetSingleSelectedEntity().GetComp<IEditorSelectable>();
				if(ie != null) {
					SelectionPoint selectionPoint = ie.GetSelectionPoints()[SelectionIndex];
					
					// If the object is meant to be unaligned from the grid,
					// then apply an offset based on where it was beforehand.
					if(AlignToGrid && selectionPoint.DoNotGridAlign) {
						// The offset is the distance between the point's current spot and its
						// snapped spot. Adding it to the snapped mouse position keeps a
						// DoNotGridAlign point at the same distance off the grid as before the
						// drag.
						Vector2 originalSelectionPointSnapped = SnapToGrid(new Vector2(selectionPoint.Center.X, selectionPoint.Center.Y));
						doNotAlignOffset.X = selectionPoint.Center.X - originalSelectionPointSnapped.X;
						doNotAlignOffset.Y = selectionPoint.Center.Y - originalSelectionPointSnapped.Y;
					}
				}
			}
			
			PlaceEntity(GetSingleSelectedEntity(), newX + doNotAlignOffset.X, newY + doNotAlignOffset.Y);
		} else {
			Vector3 centerDiff = Vector3.Zero; {
				if(AlignToGrid) {
					Vector3? center = this.SelectedEntities.GetCenter();
					if(center.HasValue) {
						// For a group, the offset between the group center and its snapped spot is
						// kept. The entities move as a block, and the group keeps its existing
						// distance off the grid.
						Vector2 moveSnapCenter = SnapToGrid( new Vector2(center.Value.X, center.Value.Y) );
						centerDiff.X = center.Value.X - moveSnapCenter.X;
						centerDiff.Y = center.Value.Y - moveSnapCenter.Y;
					}
				}
			}
			this.SelectedEntities.Recenter( new Vector3(newX, newY, 0.0f) + centerDiff );
		}
		
		return new Vector2(newX, newY);
	}
	
	/// <summary>
	/// Sets the X and Y of one of a particular object's SelectionPoints.
	/// If the object has no SelectionPoints, the X and Y world location of the object is set instead.
	/// If it has no world location either, one is added.
	/// </summary>
	protected void PlaceEntity(Entity o, float x, float y) {
		IEditorSelectable ie = o.GetComp<IEditorSelectable>();
		WorldComponent iw = o.GetComp<WorldComponent>();
		if(ie != null) {
			// SelectionIndex is passed by ref, so SetSelectionPoint may change it. Z is read
			// before the call so that the point keeps its depth.
			ie.SetSelectionPoint(ref SelectionIndex, new Vector3(x, y, ie.GetSelectionPoints()[SelectionIndex].Center.Z));
		} else if(iw != null) {
			iw.Location = new Vector3(x, y, 0);
		} else {
			o.Components.Add(CompFactory.World(new Vector3(x, y, 0)));
		}
	}
	
	public void RotateSelectionToMouse(bool doSnap) {
		if(SelectedEntities == null) { return; }
		
		foreach(Entity e in SelectedEntities) {
			WorldComponent iw = e.GetComp<WorldComponent>();
			if(iw != null) {
				Vector2 screenLocation = Draw3D.ObjectLocationOnScreen(Global.Game.GraphicsDevice.Viewport, Camera, iw.Location, 1)[1];
				double deltaY = Mouse.GetState().Y - screenLocation.Y;
				double deltaX = Mouse.GetState().X - screenLocation.X;
				float angle = (float) Math.Atan2(deltaY, deltaX);
				if(doSnap) {
					float snap = YargisEditor.Properties.Settings.Default.Mouse_RotateSnap;
					if(snap > 0) {
						// Atan2 returns values in (-pi, pi]. The angle is wrapped into the 0 to
						// 2pi range first so that Floor and % work on a non-negative value.
						angle = XELMath.Wrap(angle, 0, MathHelper.TwoPi);
						double tempMultiplier = Math.Floor(angle / snap);
						float remainder = angle % snap;
						// This rounds to the nearest multiple of snap. With snap = pi/4 and angle
						// = 0.5, Floor gives 0 and the remainder 0.5 is above pi/8 (about 0.39),
						// so the result is pi/4. An angle exactly halfway rounds up.
						if(remainder >= snap / 2) { tempMultiplier++; }
						angle = (float) tempMultiplier * snap;
					}
				}
				// Rotate negatively to get clockwise, which corresponds to down = 0 rather than right = 0.
				iw.World.Rotation = new Vector3(iw.World.Rotation.X, iw.World.Rotation.Y, MathHelper.TwoPi - angle);

				WallManager wm = e.GetComp<WallManager>();
				if(wm != null) {
					wm.UpdateFromWorld();
				}
			}
		}
	}
	#endregion


	
	#region Selection Bounding Box
	/// <summary>
	/// Finds the selection point under the mouse cursor, preferring the smallest one
	/// and the currently selected object.
	/// </summary>
	public PickResult PickObjectAtMouse() {
		Ray mouseRay = this.GetMouseRay();
		int pickedIndex = -1;
		float smallestSize = float.MaxValue;
		Vector3 pickedCenter = Vector3.Zero;
		int pickedPointIndex = 0;

		for(int i = 0; i < Objects.Count; i++) {
			if( Objects[i].status == EntityStatus.Active ) {
				for(int j = 0; j < Objects[i].Components.Count; j++) {
					IEditorSelectable selectionPointComp = Objects[i].Components[j] as IEditorSelectable;
					if(selectionPointComp != null) {
						List<SelectionPoint> selectionPoints = selectionPointComp.GetSelectionPoints();
						for(int selPointIndex=0; selPointIndex < selectionPoints.Count; selPointIndex++) {
							// A smaller selection point replaces the current pick only when its
							// squared size is strictly smaller, so on a tie the earlier object in
							// Objects wins.
							float? intersection = SelectionPointExt.Intersects(mouseRay, selectionPoints[selPointIndex]);
							if(intersection.HasValue) {
								if(selectionPoints[selPointIndex].Size.LengthSquared() < smallestSize) {
									pickedIndex = i;
									pickedCenter = selectionPoints[selPointIndex].Center;
									smallestSize = selectionPoints[selPointIndex].Size.LengthSquared();
									pickedPointIndex = selPointIndex;
								}
								// A hit on the single selected entity always wins over the
								// smallest-size rule.
								if(GetSingleSelectedEntity() == Objects[i]) {
									return new PickResult(Objects[i], selPointIndex, selectionPoints[selPointIndex].Center);
								}
							}
						}
					}
				}
			}
		}
		
		if(pickedIndex > -1) {
			return new PickResult(Objects[pickedIndex], pickedPointIndex, pickedCenter);
		}
		return new PickResult(null);
	}
	#endregion //Selection Bounding Box

	#region Button Press And Hold Selection
	/// <summary>The mouse location where the user started dragging.</summary>
	internal Nullable<Point> SelectionBoxStart;
	
	/// <summary>
	/// Throws unless a box selection was started with BeginBoxSelection. The rectangle is
	/// normalized so that X and Y are the top-left corner and width and height are never negative,
	/// whichever way the user dragged.
	/// </summary>
	internal Rectangle GetSelectionRectangle() {
		if(IsBoxSelecting() == false) {
			throw new InvalidOperationException(ObfuscatedStrings.DecodeString(960017784));
		}
		
		int x = 0;
		int y = 0;
		int width = 0;
		int height = 0;
		
		MouseState state = Mouse.GetState();
		x = state.X;
		y = state.Y;
		int x2 = SelectionBoxStart.Value.X;
		int y2 = SelectionBoxStart.Value.Y;
		
		if(x < x2) {
			width = x2 - x;
		} else {
			width = x - x2;
			x = x2;
		}
		if(y < y2) {
			height = y2 - y;
		} else {
			height = y - y2;
			y = y2;
		}
		
		return new Rectangle(x, y, width, height);
	}
	
	BoundingFrustum GetSelectionFrustum() {
		Rectangle boundsRect = this.GetSelectionRectangle();
		
		// A zero width or height would divide by zero in the scale factors below. A plain click is
		// treated as a 1-pixel box.
		boundsRect.Width = boundsRect.Width == 0 ? 1 : boundsRect.Width;
		boundsRect.Height = boundsRect.Height == 0 ? 1 : boundsRect.Height;
		
		Matrix view, projection;
		view = Camera.View;
		projection = Camera.Projection;
		
		Viewport viewport = Global.Game.GraphicsDevice.Viewport;
		
		Vector2 rectCenter = new Vector2((float)boundsRect.Center.X, (float)boundsRect.Center.Y);
		
		// Create a scale matrix
		Matrix scale = projection;
		// Dividing M11 and M22 by the box's share of the viewport narrows the projection to the
		// box. For example, a 200-pixel-wide box in an 800-pixel viewport multiplies M11 by 4.
		scale.M11 = scale.M11 / ((float)boundsRect.Width / (float)viewport.Width);
		scale.M22 = scale.M22 / ((float)boundsRect.Height / (float)viewport.Height);
		
		// Create an offset matrix
		scale.M31 = (rectCenter.X - viewport.Width / 2f) / ((float)(boundsRect.Width) / 2);
		scale.M32 = -(rectCenter.Y - viewport.Height / 2f) / ((float)(boundsRect.Height) / 2);
		
		// Now create the new Matrix that we will use to create the Bounding Frustum
		Matrix cropMatrix = view * scale;
		
		return new BoundingFrustum(cropMatrix);
	}
	
	public bool IsBoxSelecting() {
		return SelectionBoxStart.HasValue;
	}
	
	/// <summary>
	/// Called when the user starts dragging to more than select a single object.
	/// It starts making a selection.
	/// </summary>
	public void BeginBoxSelection() {
		// A box that is already started keeps its first corner, so repeated calls while the button
		// is held do not move it.
		if( !IsBoxSelecting() ) {
			MouseState ms = Mouse.GetState();
			SelectionBoxStart = new Point( ms.X, ms.Y );
		}
	}
	
	/// <summary>
	/// Called when the user finishes dragging to make a selection.
	/// </summary>
	public void ClearBoxSelection() {
		SelectionBoxStart = null;
	}
	
	public IEnumerable<PickResult> GetObjectsInSelectionBox() {
		List<PickResult> intersections = new List<PickResult>();
		
		if( IsBoxSelecting() ) {
			BoundingFrustum selectionFrustum = GetSelectionFrustum();
			
			for(int i=0; i<Objects.Count; i++) {
				if(Objects[i].status == EntityStatus.Active) {
					for(int j=0; j<Objects[i].Components.Count; j++) {
						IEditorSelectable selectionPointComp = Objects[i].Components[j] as IEditorSelectable;
						if(selectionPointComp != null) {
							var selectionPoints = selectionPointComp.GetSelectionPoints();
							for(int selPoint=0; selPoint<selectionPoints.Count; selPoint++) {
								if( SelectionPointExt.Intersects(selectionFrustum, selectionPoints[selPoint]) ) {
									intersections.Add(new PickResult(Objects[i], selPoint, selectionPoints[selPoint].Center));
								}
							}
						}
					}
				}
			}
		}
		
		return intersections;
	}
	#endregion
	
	Ray GetMouseRay() {
		MouseState mState = Mouse.GetState();
		int mouseX = mState.X;
		int mouseY = mState.Y;
		
		Vector3 nearsource = new Vector3((float)mouseX, (float)mouseY, 0f);
		Vector3 farsource = new Vector3((float)mouseX, (float)mouseY, 1f);
		
		Ray mouseRay;
		
		Viewport viewport = Global.Game.GraphicsDevice.Viewport;

		Vector3 nearPoint = viewport.Unproject(nearsource, Camera.Projection, Camera.View, Matrix.Identity);
		Vector3 farPoint = Global.Game.GraphicsDevice.Viewport.Unproject(farsource, Camera.Projection, Camera.View, Matrix.Identity);
		
		// Create a ray from the near clip plane to the far clip plane.
		Vector3 direction = farPoint - nearPoint;
		direction.Normalize();
		mouseRay = new Ray(nearPoint, direction);
		
		return mouseRay;
	}
	
	/// <summary>Gets the center for the camera on the current level.</summary>
	public Vector3 GetCameraGroundLocation() {
		Vector3 copyOfCam = this.CurrentCameraLocation;
		copyOfCam.Z = 0.0f;
		return copyOfCam;
	}
	
	public Entity GetSingleSelectedEntity() {
		return SelectedEntities != null && SelectedEntities.Count == 1 ? SelectedEntities[0] : null;
	}
	
	#region Loading And Saving Entities.
	public void SaveToLevel() {
		// Both lists are cleared first so that saving twice does not duplicate entries in the
		// level.
		Level.Objects.Clear();
		Level.Types.Clear();
		
		Level.Objects.AddRange(Objects);
		Level.Types.AddRange(Types);
	}
	#endregion
	
	#region Placing and Removing Objects
	public void ResetObjects() {
		EntityList AllObjects = Objects.DeepGetAll();
		for(int i=0; i<AllObjects.Count; i++) {
			AllObjects[i].Components.Destroy();
		}
		
		if(Global.Particles != null) {
			Global.Particles.ClearParticles();
			Global.Particles.UpdateAllParticleSystems(0);
		}
	}
	#endregion

	// ---- Updates ----
	public override void Update() {
		Camera.Listener.Position = Camera.Position;
		Camera.Listener.Up = Camera.Up;
		Camera.Listener.Forward = Camera.Forward;
		
		Invoker.Update();
		
		// Zoom and pan run before UpdateCameraOrientation, so the target it computes uses the
		// camera position they just set.
		ZoomCamera(ZoomSpeed * GetStrafeSpeedFactor());
		PanCamera(PanSpeedX * GetZoomSpeedFactor(), PanSpeedY * GetZoomSpeedFactor());
		RollCamera(RotateSpeed * 0.01f); // Hardcoded speed.
		
		this.UpdateCameraOrientation();
		
		this.NudgeSelection();
		
		if(Settings.Default.Mouse_PhysicalMoves) {
			MoveCamera();
		} else {
			Camera.Position = CurrentCameraLocation;
		}
		
		for(int i = 0; i < Objects.Count; i++) {
			Entity ent = Objects[i];
			for(int j = 0; j < ent.Components.Count; j++) {
				IEntityComponent comp = ent.Components[j];
				// Components only update in the editor when their type carries
				// EditorForceUpdateAttribute, including through inheritance.
				if(comp.GetType().GetCustomAttributes(typeof(EditorForceUpdateAttribute), true).Length > 0) {
					comp.Update();
				}
			}
		}
		
		this.UpdateOrphanedComponents();
		
		Global.Perf.monitors[ObfuscatedStrings.DecodeString(960017686)].Start();
		if(Global.Particles != null && Global.Game.DebugFlags[DebugFlag.NoParticlesInSession] == false) {
			Global.Particles.UpdateAllParticleSystems(Xel.DeltaTime);
		}
		Global.Perf.monitors[ObfuscatedStrings.DecodeString(960017686)].Stop();
		
		if(Global.Game.IsActive_Real == false && Settings.Default.Editor_SleepTimeInactive != null) {
			// When the window is inactive, the update thread sleeps for the configured time. If no
			// time is set, it does not sleep.
			System.Threading.Thread.Sleep(Settings.Default.Editor_SleepTimeInactive.Value);
		}
	}
	
	/// <summary>Draw all needed elements of the session.</summary>
	public void RenderSession() {
		base.Draw();
	}
	// ---- Drawing ----
	public override void Draw() {
		RenderSession();
		
		if(ShowOverlay) {
			EditorOverlayRenderer.DrawBorderGrid(this);
		}
		
		EditorOverlayRenderer.DrawSelectionOverlay(this);
	}

	
	/// <summary>Start the session and game.</summary>
	public override void StartSession() {
		base.StartSession();
		ResetCamera();
	}
	
	/// <summary>Start and load the current level for testing.</summary>
	public override void StartRound() {
		// Everything live is destroyed before the level's instances are recreated with their IDs
		// preserved. This keeps IDs from clashing with stale objects.
		Objects.DestroyAll();
		Types.DestroyAll();
		Types.Clear();
		this.DestroyOrphanedComponents();
		
		Objects.AddRange(Level.Objects.CreateInstancesPreserveID());
		
		try {
			// The flag is reset in finally, so a failure while creating types cannot leave it set.
			ParticleTemplate.CreatingTypes = true;
			Types.AddRange(Level.Types.CreateInstancesPreserveID());
		} finally {
			ParticleTemplate.CreatingTypes = false;
		}
		
		MoveCamera();
	}
	
	/// <summary>Exits the current play session.</summary>
	public override void EndSession() { }
	
	// ---- Utility methods ----
	/// <summary>Returns the left boundary of the level.</summary>
	public int GetBorderLeft() {
		// DoubleBorders doubles every border value, and the snapping clamps use that doubled
		// value.
		return Level.Borders.left * (DoubleBorders ? 2 : 1);
	}
	/// <summary>Returns the top boundary of the level.</summary>
	public int GetBorderTop() {
		return Level.Borders.top * (DoubleBorders ? 2 : 1);
	}
	/// <summary>Returns the right boundary of the level.</summary>
	public int GetBorderRight() {
		return Level.Borders.right * (DoubleBorders ? 2 : 1);
	}
	/// <summary>Returns the bottom boundary of the level.</summary>
	public int GetBorderBottom() {
		return Level.Borders.bottom * (DoubleBorders ? 2 : 1);
	}
	
	public Vector3 SnapPointToGrid(Vector3 location) {
		Vector2 newCenter = SnapToGrid(new Vector2(location.X, location.Y));
		return new Vector3(newCenter, location.Z);
	}
	
	public Vector2 SnapToGrid(Vector2 location) {
		float x = location.X;
		float y = location.Y;

		// Make x and y relative to the level's boundaries.
		x -= GetBorderLeft();
		y -= GetBorderTop();
		
		// The distance past the previous grid line. Y lies below the top border, so its remainder
		// would be negative: it is taken from the grid line below instead.
		float xDiff = x % GridSize;
		float yDiff = (y % GridSize + GridSize) % GridSize;
		
		// Below this distance we round down, at or above it we round up.
		float halfGrid = GridSize / 2.0f;
		
		// X and Y adjustments.
		if(xDiff < halfGrid) {
			x -= xDiff;
		} else {
			x += (GridSize - xDiff);
		}
		
		// Each axis is snapped on its own, and a remainder exactly equal to half the grid rounds
		// up. With GridSize 100 and the left border at 0, an x of 149 becomes 100 and an x of 150
		// becomes 200.
		if(yDiff < halfGrid) {
			y -= yDiff;
		} else {
			y += (GridSize - yDiff);
		}
		
		// Add back the offset that was removed above.
		x += GetBorderLeft();
		y += GetBorderTop();

		// Limit the object from going outside level boundaries.
		if(x < GetBorderLeft()) { x = GetBorderLeft(); }
		if(x > GetBorderRight()) { x = GetBorderRight(); }
		if(y < GetBorderBottom()) { y = GetBorderBottom(); }
		if(y > GetBorderTop()) { y = GetBorderTop(); }
		
		return new Vector2(x, y);
	}


	static float GetMaxEditorZoomNegative() {
		return -GetMaxEditorZoom();
	}
	static float GetMaxEditorZoom() {
		return Settings.Default.Session_MaxZoom;
	}

	static float GetDefaultCameraHeight() {
		return Settings.Default.Session_DefaultCameraHeight;
	}
	
	float GetZoomSpeedFactor() {
		// The pan speed grows with the camera's height. It is clamped to 0.1 so that panning never
		// stops near Z = 0. For example, with MaxZoom 1000 and Z 200, the factor is 5.
		return Math.Max(Math.Abs(CurrentCameraLocation.Z) / GetMaxEditorZoom() * 25, 0.1f);
	}
	static float GetStrafeSpeedFactor() {
		return 30f;
	}

	public bool IsNegativeDepthAllowedState() {
		return inCameraMove;
	}

	void SetRotTransMode(bool newValue) {
		inCameraMove = newValue;
	}

	public Tuple<bool, Vector3, Vector3> SaveCameraState() {
		return new Tuple<bool, Vector3, Vector3>(IsNegativeDepthAllowedState(), new Vector3(cameraYawAngle, cameraPitchAngle, cameraRollAngle), CurrentCameraLocation);
	}

	public void RestoreCameraState(Tuple<bool, Vector3, Vector3> cameraState) {
		SetRotTransMode(cameraState.Item1);
		cameraYawAngle = cameraState.Item2.X;
		cameraPitchAngle = cameraState.Item2.Y;
		cameraRollAngle = cameraState.Item2.Z;
		CurrentCameraLocation = cameraState.Item3;
		UpdateCameraOrientation();
	}

	public void ResetCamera() {
		cameraYawAngle = cameraPitchAngle = cameraRollAngle = 0f;
		AccumulatedDrag = Vector2.Zero;
		DragDelta = Vector2.Zero;
		CurrentCameraLocation.Z = GetDefaultCameraHeight();
		SetRotTransMode(false);
	}

	public bool RotateCameraByDrag(Vector2 initialPos) {
		SetRotTransMode(true);
		MouseState currentMouseState = Mouse.GetState();
		Vector2 mouseDelta = new Vector2(currentMouseState.X - initialPos.X, currentMouseState.Y - initialPos.Y);

		var deltaRot = mouseDelta + AccumulatedDrag;

		// The angles are set, not added. AccumulatedDrag is what carries earlier drags, and 0.01
		// radians per pixel is used.
		cameraYawAngle = -0.01f * deltaRot.X;
		cameraPitchAngle = -0.01f * deltaRot.Y;

		DragDelta.X = mouseDelta.X;
		DragDelta.Y = mouseDelta.Y;
		UpdateCameraOrientation();
		return true;
	}

	public void UpdateCameraOrientation() {
		Matrix rotation = Matrix.CreateRotationX(cameraPitchAngle) * 
						Matrix.CreateRotationY(cameraRollAngle) * 
						Matrix.CreateRotationZ(cameraYawAngle);

		Vector3 originalCameraTarget = new Vector3(0,0,-1);

		Vector3 transformedCameraTarget;
		transformedCameraTarget = Vector3.Transform(originalCameraTarget, rotation);

		Vector3 cameraRotatedTarget = Camera.Position + transformedCameraTarget;

		Vector3 originalUpVector = new Vector3(0, 1, 0);
		Vector3 transformedUp = Vector3.Transform(originalUpVector, rotation);

		Camera.Target = cameraRotatedTarget;
		Camera.Up = transformedUp;
	}

	public void PanCameraByMouse(Vector2 xAndY) {
		// Dividing by the reciprocal multiplies by the zoom factor, so a mouse delta moves the
		// camera further when it is zoomed out.
		var zoomSpeedFactor = 1f / GetZoomSpeedFactor();
		MouseState state = Mouse.GetState();
		var mousePosition = new Vector2((float)state.X, (float)state.Y);
		var heightAdjustedDelta = new Vector2(xAndY.X - mousePosition.X, mousePosition.Y - xAndY.Y);
		if(Settings.Default.Mouse_MiddleScrollFly) {
			CurrentCameraLocation.X -= (heightAdjustedDelta.X / zoomSpeedFactor);
			CurrentCameraLocation.Y -= (heightAdjustedDelta.Y / zoomSpeedFactor);
		} else {
			CurrentCameraLocation.X += (heightAdjustedDelta.X / zoomSpeedFactor);
			CurrentCameraLocation.Y += (heightAdjustedDelta.Y / zoomSpeedFactor);
		}
		return;
	}

	public void ZoomCamera(float newZ) {
		float tmpZ = CurrentCameraLocation.Z - newZ;
		// A negative depth is allowed only during a drag rotation. Otherwise the height is floored
		// at StandardCameraSpeed, which is 1. Both cases are then capped at the maximum zoom.
		if(IsNegativeDepthAllowedState()) {
			tmpZ = tmpZ < GetMaxEditorZoomNegative() ? GetMaxEditorZoomNegative() : tmpZ;
		} else {
			tmpZ = tmpZ < StandardCameraSpeed ? StandardCameraSpeed : tmpZ; // positive normally
		}
		tmpZ = tmpZ > GetMaxEditorZoom() ? GetMaxEditorZoom() : tmpZ;

		CurrentCameraLocation = new Vector3(CurrentCameraLocation.X, CurrentCameraLocation.Y, tmpZ);

		Camera.Target = new Vector3(CurrentCameraLocation.X, CurrentCameraLocation.Y, 0);
		Camera.Position = CurrentCameraLocation;
		Camera.SetSize(Global.Game.GraphicsDevice.Viewport);
	}

	public void PanCamera(float newX, float newY) {
		// Updates transformation responsible for panning
		CurrentCameraLocation = new Vector3(CurrentCameraLocation.X+newX, CurrentCameraLocation.Y+newY, CurrentCameraLocation.Z);
		// Zooming by 0 reapplies the clamps and pushes the new location into the camera.
		ZoomCamera(0);
	}

	public void RollCamera(float newRoll) {
		cameraRollAngle += newRoll;
	}
}

/*
 * Draws editor overlays on top of the scene: handles for selected entities, the box-selection
 * rectangle, and the level grid with its border lines. Colours, spacing, borders and the camera
 * come from the EditorSession. Each public draw method opens and closes its own alpha-blended
 * SpriteBatch pass. When culling is on, grid lines that the camera frustum does not reach are
 * skipped through IsOutsideCamera.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XEL;
using Yargis;
using Yargis.Components;
using Yargis.Properties;

static class EditorOverlayRenderer
{
  #region Selection

  public static void DrawSelectionOverlay(EditorSession session)
  {
    Xel.Graphics.SpriteBatch.Begin(Microsoft.Xna.Framework.Graphics.SpriteSortMode.Immediate, Microsoft.Xna.Framework.Graphics.BlendState.AlphaBlend);

    Color colorselected = Color.Yellow;
    Color colorselectedpoint = Color.White;
    Color colorestimatedselectshape = Color.LightGreen;

    if (session.SelectedEntities != null)
    {
      // Draw selected entities

      Camera useCamera = session.Camera;
      EntityList entities = session.SelectedEntities;
      int? selectedId = null;
      // The highlighted point index is used only when exactly one entity is selected. With
      // several, every point uses the normal colour.
      if (session.SelectedEntities.Count == 1)
        selectedId = session.SelectionIndex;

      DrawSelectionPoints(useCamera, entities, selectedId, colorselected, colorselectedpoint);

      // Animation debug is drawn for the selected entities when the setting is OnSelect.
      if (YargisEditor.Properties.Settings.Default.View_ShowAnimationDebug == YargisEditor.GameSupport.AnimationDebugMode.OnSelect)
      {
        for (int i = 0; i < session.SelectedEntities.Count; i++)
          session.SelectedEntities[i].DrawAnimationsDebug();
      }
    }

    Xel.Graphics.SpriteBatch.End();

    // The box-selection rectangle is drawn in its own pass, after the selection pass has ended.
    if (session.IsBoxSelecting())
    {
      // Draw estimated selection area

      Xel.Graphics.SpriteBatch.Begin(Microsoft.Xna.Framework.Graphics.SpriteSortMode.Immediate, Microsoft.Xna.Framework.Graphics.BlendState.AlphaBlend);

      XEL.Graphics.Draw2D.Rectangle(
        ColorHelp.ToRGB(colorestimatedselectshape), session.GetSelectionRectangle());

      Xel.Graphics.SpriteBatch.End();
    }
  }

  #endregion

  public static void DrawSingleEntitySelection(Camera camera, Entity entity, int? selectedId, Color normalcolor, Color selectedcolor)
  {
    // Wraps the one entity in a one-element list so it reuses the multi-entity drawing path.
    DrawSelectionPoints(camera, new EntityList(new Entity[1] { entity }), selectedId, normalcolor, selectedcolor);
  }

  public static void DrawSelectionPoints(Camera camera, EntityList entities, int? selectedId, Color normalcolor, Color selectedcolor)
  {
    for (int i = 0; i < entities.Count; i++)
    {
      // Only components that implement IEditorSelectable have handles. Other components are
      // skipped.
      for (int j = 0; j < entities[i].Components.Count; j++)
      {
        IEditorSelectable selectable = entities[i].Components[j] as IEditorSelectable;
        if (selectable != null)
        {
          List<SelectionPoint> points = selectable.GetSelectionPoints();
          // k restarts at 0 for each selectable component, so with one entity selected, point k of
          // every selectable component on it gets the selected colour.
          for (int k = 0; k < points.Count; k++)
            points[k].Draw(camera, k == selectedId ? selectedcolor : normalcolor);
        }
      }
    }
  }

  static bool IsOutsideCamera(Camera camera, Vector3 rayOrigin, Vector3 rayEnd)
  {
    // With culling turned off, every line counts as visible.
    if (Global.Settings.GraphicsPerformCulling == false)
      return false;

    Vector3 rayDirection = rayEnd - rayOrigin;
    float rayLength;
    // The ray needs a unit direction, and the segment length is kept so it can be compared with
    // the hit distance.
    rayDirection = XEL.MathExtensions.NormalizeSafelyAndLength(rayDirection, out rayLength);

    Ray ray = new Ray(rayOrigin, rayDirection);
    float? intersection = camera.Frustum.Intersects(ray);
    // A ray that never enters the frustum is outside.
    if (intersection == null)
      return true;

    // Is the intersection beyond the end of the line?
    return !(intersection.Value < rayLength);
  }

  public static void DrawBorderGrid(EditorSession session)
  {
    Xel.Graphics.SpriteBatch.Begin(Microsoft.Xna.Framework.Graphics.SpriteSortMode.Immediate, Microsoft.Xna.Framework.Graphics.BlendState.AlphaBlend);

    Color c = Color.LightSkyBlue;
    // Multiplying scales all four channels, so LowerFraction fades the grid under alpha blending.
    c *= session.LowerFraction;

    float tempX;
    float tempY;
    Microsoft.Xna.Framework.Graphics.Texture2D texture;
    // The grid spans the session's border values, which can differ from the level borders outlined
    // below.
    Borders bo = new Borders()
    {
      left = session.GetBorderLeft(),
      top = session.GetBorderTop(),
      right = session.GetBorderRight(),
      bottom = session.GetBorderBottom()
    };

    // Initialize
    texture = new Microsoft.Xna.Framework.Graphics.Texture2D(Global.Game.GraphicsDevice, 1, 1);
    // This one-pixel texture is filled but never passed to a draw call here; it is disposed
    // before this returns.
    texture.SetData<Microsoft.Xna.Framework.Color>(new Microsoft.Xna.Framework.Color[1] { c });


    // Ruler vertical
    for (tempX = bo.left; tempX < bo.right; tempX += session.GridSize)
    {
      // Vertical lines start at the left border and step GridSize while below the right border.
      // For example, left 0, right 10 and grid 4 give lines at 0, 4 and 8.
      if (!IsOutsideCamera(session.Camera, new Vector3(tempX, (float)bo.bottom, 0), new Vector3(tempX, (float)bo.top, 0)))
      {

        Draw3D.DrawLine3D(session.Camera, Global.Game.GraphicsDevice, c,
                        new Vector3(tempX, (float)bo.bottom, 0),
                        new Vector3(tempX, (float)bo.top, 0));
      }
    }

    // The loop stops short of the right border, so that edge gets its own line.
    if (!IsOutsideCamera(session.Camera, new Vector3((float)bo.right, (float)bo.bottom, 0), new Vector3((float)bo.right, (float)bo.top, 0)))
    {
      Draw3D.DrawLine3D(session.Camera, Global.Game.GraphicsDevice, c,
                      new Vector3((float)bo.right, (float)bo.bottom, 0),
                      new Vector3((float)bo.right, (float)bo.top, 0));
    }


    // Ruler horizontal - from top down
    for (tempY = bo.top; tempY >= bo.bottom; tempY -= session.GridSize)
    {
      // Horizontal lines step down from the top while still at or above the bottom. For example,
      // top 10, bottom 0 and grid 4 give lines at 10, 6 and 2.
      if (!IsOutsideCamera(session.Camera, new Vector3((float)bo.left, tempY, 0), new Vector3((float)bo.right, tempY, 0)))
      {

        Draw3D.DrawLine3D(session.Camera, Global.Game.GraphicsDevice, c,
                        new Vector3((float)bo.left, tempY, 0),
                        new Vector3((float)bo.right, tempY, 0));
      }
    }

    // The bottom edge is drawn on its own, because the stepping rarely lands exactly on it.
    if (!IsOutsideCamera(session.Camera, new Vector3((float)bo.left, (float)bo.bottom, 0), new Vector3((float)bo.right, (float)bo.bottom, 0)))
    {
      Draw3D.DrawLine3D(session.Camera, Global.Game.GraphicsDevice, c,
                      new Vector3((float)bo.left, (float)bo.bottom, 0),
                      new Vector3((float)bo.right, (float)bo.bottom, 0));
    }

    // With snapping on, a brighter layer scaled by UpperFraction adds a GridSize cross at the
    // origin and outlines the level's own borders. These lines are not culled.
    if (session.AllowSnapping)
    {
      c = Color.LightSkyBlue;
      c *= session.UpperFraction;
      // The first texture is released before its replacement is created, and the last one is
      // released after the if, so only one is alive at a time.
      texture.Dispose();
      texture = new Microsoft.Xna.Framework.Graphics.Texture2D(Global.Game.GraphicsDevice, 1, 1);
      texture.SetData<Microsoft.Xna.Framework.Color>(new Microsoft.Xna.Framework.Color[1] { c });
      Draw3D.DrawCross3D(session.Camera,
                    Global.Game.GraphicsDevice,
                    c,
                    new Vector3(0, 0, 0),
                    session.GridSize
                    );
      Draw3D.DrawLine3D(session.Camera, Global.Game.GraphicsDevice, c,
                    new Vector3((float)session.Level.Borders.left, (float)session.Level.Borders.top, 0),
                    new Vector3((float)session.Level.Borders.right, (float)session.Level.Borders.top, 0)
                    );
      Draw3D.DrawLine3D(session.Camera, Global.Game.GraphicsDevice, c,
                    new Vector3((float)session.Level.Borders.left, (float)session.Level.Borders.top, 0),
                    new Vector3((float)session.Level.Borders.left, (float)session.Level.Borders.bottom, 0)
                    );
      Draw3D.DrawLine3D(session.Camera, Global.Game.GraphicsDevice, c,
                    new Vector3((float)session.Level.Borders.left, (float)session.Level.Borders.bottom, 0),
                    new Vector3((float)session.Level.Borders.right, (float)session.Level.Borders.bottom, 0)
                    );
      Draw3D.DrawLine3D(session.Camera, Global.Game.GraphicsDevice, c,
                    new Vector3((float)session.Level.Borders.right, (float)session.Level.Borders.top, 0),
                    new Vector3((float)session.Level.Borders.right, (float)session.Level.Borders.bottom, 0)
                    );
    }
    texture.Dispose();

    Xel.Graphics.SpriteBatch.End();
  }
}

/*
 * Holds a list of entities together with the game version current when the set was created. Its
 * serialize hooks forward to the list.
 */
using System.Collections.Generic;
using Yargis;
using Yargis.Components;

public sealed class EntitySet : IGameSerializable
{
  public string GameVersion;
  public EntityList Entities;

  public EntitySet()
  {
    Entities = new EntityList();
    // Every constructor path records the running game's version here.
    GameVersion = Global.Settings.GameVersion;
  }

  public EntitySet(Entity e)
    : this()
  {
    // A null entity or list leaves the set empty.
    if (e != null)
      Entities.Add(e);
  }

  public EntitySet(EntityList e)
    : this()
  {
    if (e != null)
      Entities.AddRange(e);
  }

  public readonly static string EntitiesKey = "EntityLevelFile";

  public void OnSerialize()
  {
    Entities.OnSerialize();
  }

  public void OnDeserialize()
  {
    Entities.OnDeserialize();
  }
}

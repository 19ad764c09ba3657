/*
 * Holds a list of entity components together with the game version current when the set was
 * created. Its serialize hooks forward to the list.
 */
using System.Collections.Generic;
using Yargis;
using Yargis.Components;

public sealed class ComponentSet : IGameSerializable
{
  public string GameVersion;
  public ComponentList Components;

  public ComponentSet()
  {
    Components = new ComponentList();
    // Every new set is stamped with the running game's version, including sets made through the
    // other constructors.
    GameVersion = Global.Settings.GameVersion;
  }

  public ComponentSet(IEntityComponent c)
    : this()
  {
    // A null argument leaves the set empty instead of adding null.
    if (c != null)
      Components.Add(c);
  }

  public ComponentSet(ComponentList c)
    : this()
  {
    if (c != null)
      Components.AddRange(c);
  }

  public readonly static string ComponentsKey = "CommandLevelFile";

  public void OnSerialize()
  {
    Components.OnSerialize();
  }

  public void OnDeserialize()
  {
    Components.OnDeserialize();
  }
}

using System;

internal static class TypeExtensions
{
  // Check whether one of the base types is the given generic type definition with the given first type argument
  internal static bool DerivesFromGenericOf (this Type objectType, Type genericDefinition, Type typeArgument)
  {
    for (Type t = objectType.BaseType; t != null; t = t.BaseType)
    {
      // Only the first generic argument is compared; any further arguments are ignored.
      if (t.IsGenericType &&
        t.GetGenericTypeDefinition () == genericDefinition &&
        t.GetGenericArguments () [0] == typeArgument)
        return true;
    }
    return false;
  }
}

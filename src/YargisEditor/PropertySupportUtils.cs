/*
 * Registers the editor's type description providers with TypeDescriptor in one call. The providers
 * for List<string> and string are each handed the provider already registered for their type and
 * then added on top of it. The helper registrars then run in the order listed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Drawing.Design;

namespace YargisEditor
{
    public static class PropertySupportUtils
    {
        public static void RegisterTypeDescriptors()
        {
            // The current provider is fetched before the new one is added, so the new provider is
            // built from the provider it sits above.
            TypeDescriptor.AddProvider(new WrappingTypeDescriptionProvider(
                TypeDescriptor.GetProvider(typeof(List<string>))), typeof(List<string>));

            TypeDescriptor.AddProvider(new WrappedTypeDescriptionProvider(
                TypeDescriptor.GetProvider(typeof(string))), typeof(string));

            // add custom ITypeDescriptionProviders from the assembly here:
            DictionaryDescriptionProvider<int, int>.RegisterProviders();
            ObjectTypeDescriptionProvider.RegisterProviders();
            ListTypeDescriptionProvider.RegisterProviders();
            ExtendedTypeDescriptionProvider.RegisterProviders();
            WrappedTypeDescriptionProvider.Register();
            TypeProviderRegistrar.RegisterProviders();
        }
    }
}

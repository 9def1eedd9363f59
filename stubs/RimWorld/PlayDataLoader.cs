// Stands in for RimWorld's start-up: reads the mod folders' Assemblies/ and Defs/, binds [DefOf] classes
// and runs [StaticConstructorOnStartup] classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using RimWorld;

namespace Verse
{
    public static class PlayDataLoader
    {
        internal static readonly List<Def> defs = new List<Def>();
        private static readonly List<Assembly> assemblies = new List<Assembly> { typeof(Def).Assembly };
        private static readonly List<Action> crossRefs = new List<Action>();

        /// <summary>Loads the mod folders in order, once.</summary>
        public static void LoadAllPlayData(params string[] modFolders)
        {
            assemblies.AddRange(Files(modFolders, "Assemblies", "*.dll").Select(f => Assembly.Load(AssemblyName.GetAssemblyName(f))));
            // Only Defs/ XML is read in this stub, and attributes other than Class are ignored;
            // the game also applies Patches/ files and resolves ParentName inheritance between
            // defs.
            foreach (XElement element in Files(modFolders, "Defs", "*.xml").SelectMany(f => XDocument.Load(f).Root.Elements()))
            {
                defs.Add((Def)Read(element, TypeNamed(element.Name.LocalName)));
            }
            crossRefs.ForEach(resolve => resolve());
            List<Type> types = assemblies.SelectMany(a => a.GetTypes()).ToList();
            DefOfHelper.binding = true;
            foreach (FieldInfo field in types.Where(t => t.IsDefined(typeof(DefOfAttribute))).SelectMany(t => t.GetFields()))
            {
                field.SetValue(null, Named(field.FieldType, field.Name));
            }
            foreach (Type type in types.Where(t => t.IsDefined(typeof(StaticConstructorOnStartupAttribute))))
            {
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            }
        }

        internal static Def Named(Type type, string defName, bool errorOnFail = true)
        {
            Def def = defs.FirstOrDefault(d => type.IsInstanceOfType(d) && d.defName == defName);
            if (def == null && errorOnFail) Log.Error($"No {type.Name} named {defName}.");
            return def;
        }

        private static IEnumerable<string> Files(string[] modFolders, string folder, string pattern)
        {
            return modFolders.Select(f => Path.Combine(f, folder)).Where(Directory.Exists)
                .SelectMany(d => Directory.GetFiles(d, pattern, SearchOption.AllDirectories));
        }

        /// <summary>A type by full name, or by short name in the game's namespaces.</summary>
        private static Type TypeNamed(string name)
        {
            return new[] { "", "Verse.", "RimWorld.", "Verse.AI." }.SelectMany(ns => assemblies.Select(a => a.GetType(ns + name)))
                .FirstOrDefault(t => t != null) ?? throw new InvalidDataException("No type named " + name);
        }

        /// <summary>An object of the element's Class, else of the type: each child sets the field of its name,
        /// each li fills a list, and a def is found by defName once all are read.</summary>
        private static object Read(XElement element, Type type)
        {
            string className = (string)element.Attribute("Class");
            if (className != null) type = TypeNamed(className);
            if (type == typeof(string) || type.IsPrimitive) return Convert.ChangeType(element.Value, type, CultureInfo.InvariantCulture);
            object obj = Activator.CreateInstance(type);
            var list = obj as IList;
            foreach (XElement child in element.Elements())
            {
                FieldInfo field = type.GetField(child.Name.LocalName);
                Type valueType = list == null ? field.FieldType : type.GetGenericArguments()[0];
                int index = list?.Add(null) ?? 0;
                Action<object> set = value => { if (list == null) field.SetValue(obj, value); else list[index] = value; };
                if (typeof(Def).IsAssignableFrom(valueType)) crossRefs.Add(() => set(Named(valueType, child.Value)));
                else set(Read(child, valueType));
            }
            return obj;
        }
    }
}

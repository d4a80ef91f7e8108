/*
 * Extends XmlSerializer so that child elements it cannot map by their declared names are routed to
 * members tagged with a Synonyms attribute. For each such element, the handler finds the target
 * field or property, deserializes just that element with a nested instance of this class, and
 * assigns the result.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using System.Linq;
using System.Collections.Generic;


namespace BIRService
{
    public class XmlSynonymDeserializer : XmlSerializer
    {
        // A serializer with its own root is not cached by XmlSerializer, so each is built once here.
        private static readonly ConcurrentDictionary<(Type, string), XmlSynonymDeserializer> Serializers = new ConcurrentDictionary<(Type, string), XmlSynonymDeserializer>();

        public XmlSynonymDeserializer(Type type) : base(type)
        {
            UnknownElement += new XmlElementEventHandler(SynonymHandler);
        }

        public XmlSynonymDeserializer(Type type, XmlRootAttribute root) : base(type, root)
        {
            UnknownElement += new XmlElementEventHandler(SynonymHandler);
        }

        /// <summary>
        /// Elements that match no member, or that resolve to something other than a field or
        /// property, are dropped, and the member keeps its default.
        /// </summary>
        protected void SynonymHandler(object sender, XmlElementEventArgs e)
        {
            MemberInfo info = SynonymsAttribute.GetMember(e.ObjectBeingDeserialized, e.Element.Name);
            if (info == null)
                return;

            Type type = null;
            if (info is FieldInfo fi) type = fi.FieldType;
            else if (info is PropertyInfo pi) type = pi.PropertyType;
            else return;

            object value;

            // Rooting the nested serializer at the element's own name lets it accept the synonym
            // tag as its root; because it is the same class, synonyms inside that element resolve
            // too.
            var serializer = Serializers.GetOrAdd((type, e.Element.Name), k => new XmlSynonymDeserializer(k.Item1, new XmlRootAttribute(k.Item2)));
            // XmlSerializer of e.Element causes problems, as only part of the file has been read
            using (var stringReader = new StringReader(e.Element.OuterXml))
            {
                value = serializer.Deserialize(stringReader);
            }

            if (info is FieldInfo fInfo) fInfo.SetValue(e.ObjectBeingDeserialized, value);
            else if (info is PropertyInfo propInfo) propInfo.SetValue(e.ObjectBeingDeserialized, value);           
        }

        public class SynonymsAttribute : Attribute
        {
            public readonly ISet<string> Names;

            public SynonymsAttribute(params string[] names)
            {
                Names = new HashSet<string>(names);
            }

            public static MemberInfo GetMember(object obj, string name)
            {                
                var type = obj.GetType();

                // An exact public property name wins before any synonym is checked.
                PropertyInfo property = type.GetProperty(name);
                if (property != null)
                    return property;

                // Returns the first public property or field whose Synonyms set contains the name,
                // compared case-sensitively.
                var members = type.GetProperties().Cast<MemberInfo>().Union(type.GetFields().Cast<MemberInfo>());

                foreach (var member in members)
                {
                    foreach (Attribute attr in member.GetCustomAttributes(typeof(SynonymsAttribute), true))
                    {
                        if (attr is SynonymsAttribute synAttr && synAttr.Names.Contains(name))
                            return member;
                    }
                }

                return null;
            }
        }
    }
}

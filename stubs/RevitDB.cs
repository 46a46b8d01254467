// Stand-in for the host's API (Revit, Autodesk.Revit.DB): not a rebuild of the host, only the members the
// add-in calls. A family document lives in memory and Document.Save() writes it (category, types, parameters
// and values) to its path as this stand-in's own XML, which Application.OpenDocumentFile reads back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public enum StorageType { None, Integer, Double, String, ElementId }

    public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed }

    public enum BuiltInCategory : long
    {
        INVALID = -1,
        OST_Windows = -2000014,
        OST_Doors = -2000023
    }

    public enum BuiltInParameter : long
    {
        INVALID = -1
    }

    public class ElementId
    {
        public ElementId(long id) { Value = id; }

        public long Value { get; }

        public override bool Equals(object obj) => obj is ElementId other && other.Value == Value;

        public override int GetHashCode() => Value.GetHashCode();

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
    }

    public class XYZ
    {
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public bool IsAlmostEqualTo(XYZ source) =>
            Math.Abs(X - source.X) < 1e-9 && Math.Abs(Y - source.Y) < 1e-9 && Math.Abs(Z - source.Z) < 1e-9;

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.000000000}, {1:0.000000000}, {2:0.000000000})", X, Y, Z);
    }

    public abstract class Curve
    {
        private readonly XYZ[] _endPoints;

        protected Curve(XYZ start, XYZ end) { _endPoints = new[] { start, end }; }

        public XYZ GetEndPoint(int index) => _endPoints[index];
    }

    public class Line : Curve
    {
        private Line(XYZ start, XYZ end) : base(start, end) { }

        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            // In this stub only end points within 1e-9 of each other on every axis are rejected,
            // with an ArgumentException. Revit rejects any line shorter than its short curve
            // tolerance and throws ArgumentsInconsistentException.
            if (endpoint1.IsAlmostEqualTo(endpoint2))
                throw new ArgumentException("The end points are too close to each other.");
            return new Line(endpoint1, endpoint2);
        }
    }

    public class Definition
    {
        public Definition(string name, BuiltInParameter builtInParameter = BuiltInParameter.INVALID)
        {
            Name = name;
            BuiltInParameter = builtInParameter;
        }

        public string Name { get; }

        public BuiltInParameter BuiltInParameter { get; }
    }

    public class Category
    {
        public Category(long id, string name) { Id = new ElementId(id); Name = name; }

        public ElementId Id { get; }

        public string Name { get; }
    }

    /// <summary>A parameter of an element, holding its own value.</summary>
    public class Parameter
    {
        public Parameter(Definition definition, StorageType storageType, bool isReadOnly = false)
        {
            Definition = definition;
            StorageType = storageType;
            IsReadOnly = isReadOnly;
        }

        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public bool IsReadOnly { get; }
        internal object Value { get; set; }

        public bool HasValue => Value != null;

        public bool Set(int value)
        {
            if (IsReadOnly)
                throw new InvalidOperationException("The parameter is read-only.");
            if (StorageType != StorageType.Integer)
                throw new ArgumentException("The parameter's storage type is " + StorageType + ".");
            Value = value;
            return true;
        }

        public int AsInteger() => Value is int i ? i : 0;

        public string AsString() => Value as string;

        /// <summary>
        /// In this stub this gives the stored value's plain ToString text, whereas Revit formats
        /// the value with the document's units.
        /// </summary>
        public string AsValueString() => Value?.ToString();
    }

    public class Element
    {
        public Element(Document document)
        {
            Document = document;
            if (document != null)
            {
                document.Elements.Add(this);
                Id = new ElementId(document.Elements.Count);
            }
            UniqueId = Guid.NewGuid().ToString();
        }

        public Document Document { get; }
        public ElementId Id { get; }
        public string UniqueId { get; }
        public string Name { get; set; }
        public List<Parameter> Parameters { get; } = new List<Parameter>();

        public Parameter get_Parameter(BuiltInParameter parameterId) =>
            parameterId == BuiltInParameter.INVALID ? null : Parameters.FirstOrDefault(p => p.Definition.BuiltInParameter == parameterId);

        public Parameter LookupParameter(string name) => Parameters.FirstOrDefault(p => p.Definition.Name == name);
    }

    public class ElementType : Element
    {
        public ElementType(Document document) : base(document) { }
    }

    public class FamilySymbol : ElementType
    {
        public FamilySymbol(Document document) : base(document) { }
    }

    public class Family : Element
    {
        public Family(Document document) : base(document) { }

        public Category FamilyCategory { get; set; }
    }

    public class ElementSet
    {
    }

    public class FilteredElementCollector
    {
        private IEnumerable<Element> _elements;

        public FilteredElementCollector(Document document) { _elements = document.Elements; }

        public FilteredElementCollector OfClass(Type type)
        {
            _elements = _elements.Where(type.IsInstanceOfType);
            return this;
        }

        /// <summary>
        /// This stub returns every element of the document even when no filter was applied, whereas
        /// Revit throws when a collector without a filter is read.
        /// </summary>
        public IList<Element> ToElements() => _elements.ToList();
    }

    public class FamilyParameter
    {
        internal FamilyParameter(Definition definition, StorageType storageType, bool isInstance)
        {
            Definition = definition;
            StorageType = storageType;
            IsInstance = isInstance;
        }

        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public bool IsInstance { get; }
        public bool IsReadOnly { get; set; }
        public string Formula { get; set; }
    }

    public class FamilyType
    {
        internal FamilyType(string name) { Name = name; }

        public string Name { get; internal set; }

        internal Dictionary<string, object> Values { get; } = new Dictionary<string, object>();

        public bool HasValue(FamilyParameter familyParameter) => Values.ContainsKey(familyParameter.Definition.Name);

        public int? AsInteger(FamilyParameter familyParameter) =>
            Values.TryGetValue(familyParameter.Definition.Name, out var value) && value is int i ? i : (int?)null;

        public string AsString(FamilyParameter familyParameter) =>
            Values.TryGetValue(familyParameter.Definition.Name, out var value) ? value as string : null;

        /// <summary>
        /// In this stub this gives the stored value's plain ToString text, whereas Revit formats
        /// the value with the document's units.
        /// </summary>
        public string AsValueString(FamilyParameter familyParameter) =>
            Values.TryGetValue(familyParameter.Definition.Name, out var value) ? value?.ToString() : null;
    }

    public class FamilyTypeSet : IEnumerable<FamilyType>
    {
        private readonly List<FamilyType> _types;

        internal FamilyTypeSet(List<FamilyType> types) { _types = types; }

        public int Size => _types.Count;

        public IEnumerator<FamilyType> GetEnumerator() => _types.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class FamilyManager
    {
        private readonly List<FamilyType> _types = new List<FamilyType>();
        private readonly List<FamilyParameter> _parameters = new List<FamilyParameter>();
        private FamilyType _currentType;

        public FamilyTypeSet Types => new FamilyTypeSet(_types);

        public IList<FamilyParameter> Parameters => _parameters.AsReadOnly();

        public FamilyType CurrentType
        {
            get => _currentType;
            set => _currentType = _types.Contains(value) ? value : throw new ArgumentException("The type is not in this family.");
        }

        public FamilyType NewType(string typeName)
        {
            if (string.IsNullOrWhiteSpace(typeName) || _types.Any(t => t.Name == typeName))
                throw new ArgumentException("The type name is empty or already used: " + typeName);
            var type = new FamilyType(typeName);
            _types.Add(type);
            _currentType = type;
            return type;
        }

        public void DeleteCurrentType()
        {
            _types.Remove(_currentType);
            _currentType = _types.FirstOrDefault();
        }

        public FamilyParameter AddParameter(string name, StorageType storageType, bool isInstance, BuiltInParameter builtInParameter = BuiltInParameter.INVALID)
        {
            if (get_Parameter(name) != null)
                throw new ArgumentException("The parameter already exists: " + name);
            var parameter = new FamilyParameter(new Definition(name, builtInParameter), storageType, isInstance);
            _parameters.Add(parameter);
            return parameter;
        }

        public FamilyParameter get_Parameter(string name) => _parameters.FirstOrDefault(p => p.Definition.Name == name);

        public FamilyParameter get_Parameter(BuiltInParameter parameterId) =>
            parameterId == BuiltInParameter.INVALID ? null : _parameters.FirstOrDefault(p => p.Definition.BuiltInParameter == parameterId);

        public void Set(FamilyParameter familyParameter, int value) => SetValue(familyParameter, StorageType.Integer, value);

        public void Set(FamilyParameter familyParameter, string value) => SetValue(familyParameter, StorageType.String, value);

        /// <summary>A value with units (a length, an area, ...) is kept as the display text it is given.</summary>
        public void SetValueString(FamilyParameter familyParameter, string valueString) => SetValue(familyParameter, StorageType.Double, valueString);

        private void SetValue(FamilyParameter familyParameter, StorageType storageType, object value)
        {
            if (_currentType == null)
                throw new InvalidOperationException("The family has no current type.");
            if (familyParameter.IsReadOnly || !string.IsNullOrEmpty(familyParameter.Formula))
                throw new InvalidOperationException("The parameter is read-only or driven by a formula.");
            if (familyParameter.StorageType != storageType)
                throw new ArgumentException("The parameter's storage type is " + familyParameter.StorageType + ".");
            _currentType.Values[familyParameter.Definition.Name] = value;
        }

        internal void Write(XElement family)
        {
            foreach (var p in _parameters)
                family.Add(new XElement("Parameter", new XAttribute("name", p.Definition.Name), new XAttribute("storage", p.StorageType),
                    new XAttribute("instance", p.IsInstance), new XAttribute("builtIn", p.Definition.BuiltInParameter),
                    new XAttribute("readOnly", p.IsReadOnly), new XAttribute("formula", p.Formula ?? "")));
            foreach (var t in _types)
                family.Add(new XElement("Type", new XAttribute("name", t.Name),
                    t.Values.Select(v => new XElement("Value", new XAttribute("name", v.Key), Document.WriteValue(v.Value)))));
        }

        internal void Read(XElement family)
        {
            foreach (var p in family.Elements("Parameter"))
            {
                var parameter = AddParameter((string)p.Attribute("name"), Parse<StorageType>(p, "storage"), (bool)p.Attribute("instance"),
                    Parse<BuiltInParameter>(p, "builtIn"));
                parameter.IsReadOnly = (bool)p.Attribute("readOnly");
                parameter.Formula = (string)p.Attribute("formula");
            }
            foreach (var t in family.Elements("Type"))
            {
                var type = NewType((string)t.Attribute("name"));
                foreach (var v in t.Elements("Value"))
                    type.Values[(string)v.Attribute("name")] = Document.ReadValue(v);
            }
            _currentType = _types.FirstOrDefault();
        }

        private static T Parse<T>(XElement element, string attribute) => (T)Enum.Parse(typeof(T), (string)element.Attribute(attribute));
    }

    public class Document
    {
        public Document(string pathName)
        {
            PathName = pathName;
            OwnerFamily = new Family(this);
        }

        internal List<Element> Elements { get; } = new List<Element>();

        public string PathName { get; }

        public string Title => Path.GetFileName(PathName);

        private readonly FamilyManager _familyManager = new FamilyManager();
        private bool _closed;

        // A closed document can no longer be read, as in the host.
        public FamilyManager FamilyManager => _closed ? throw new InvalidOperationException("The document is closed.") : _familyManager;

        public Family OwnerFamily { get; }

        public void Save()
        {
            var family = new XElement("Family",
                new XAttribute("category", OwnerFamily.FamilyCategory?.Id.Value ?? -1),
                new XAttribute("categoryName", OwnerFamily.FamilyCategory?.Name ?? ""),
                OwnerFamily.Parameters.Select(p => new XElement("FamilyParameter", new XAttribute("name", p.Definition.Name),
                    new XAttribute("storage", p.StorageType), new XAttribute("builtIn", p.Definition.BuiltInParameter), WriteValue(p.Value))));
            FamilyManager.Write(family);
            family.Save(PathName);
        }

        public bool Close(bool saveModified)
        {
            if (saveModified)
                Save();
            _closed = true;
            return true;
        }

        internal static Document Open(string path)
        {
            var family = XDocument.Load(path).Root;
            var document = new Document(path);
            document.OwnerFamily.Name = Path.GetFileNameWithoutExtension(path);
            document.OwnerFamily.FamilyCategory = new Category((long)family.Attribute("category"), (string)family.Attribute("categoryName"));
            foreach (var p in family.Elements("FamilyParameter"))
            {
                var parameter = new Parameter(new Definition((string)p.Attribute("name"), (BuiltInParameter)Enum.Parse(typeof(BuiltInParameter), (string)p.Attribute("builtIn"))),
                    (StorageType)Enum.Parse(typeof(StorageType), (string)p.Attribute("storage")));
                parameter.Value = ReadValue(p);
                document.OwnerFamily.Parameters.Add(parameter);
            }
            document.FamilyManager.Read(family);
            return document;
        }

        internal static object[] WriteValue(object value) =>
            value == null ? new object[0] : new object[] { new XAttribute("type", value is int ? "int" : "string"), value.ToString() };

        internal static object ReadValue(XElement element) =>
            element.Attribute("type") == null ? null : (string)element.Attribute("type") == "int" ? (object)int.Parse(element.Value) : element.Value;
    }

    /// <summary>
    /// This transaction is tied to no document and only records its status. Revit allows changes to
    /// a document only inside a started transaction and discards them on RollBack; here every
    /// change takes effect at once and RollBack undoes nothing.
    /// </summary>
    public class Transaction : IDisposable
    {
        private TransactionStatus _status = TransactionStatus.Uninitialized;

        public Transaction(Document document) { }

        public TransactionStatus Start(string name) => _status = _status == TransactionStatus.Started
            ? throw new InvalidOperationException("The transaction has already started.") : TransactionStatus.Started;

        public TransactionStatus Commit() => _status = RequireStarted(TransactionStatus.Committed);

        public TransactionStatus RollBack() => _status = RequireStarted(TransactionStatus.RolledBack);

        public TransactionStatus GetStatus() => _status;

        /// <summary>
        /// Disposing does nothing in this stub, whereas Revit rolls back a transaction that is
        /// disposed while still started.
        /// </summary>
        public void Dispose() { }

        private TransactionStatus RequireStarted(TransactionStatus next) =>
            _status == TransactionStatus.Started ? next : throw new InvalidOperationException("The transaction has not started.");
    }

    /// <summary>
    /// This sub-transaction accepts any order of calls and undoes nothing, whereas Revit's needs an
    /// open transaction on the document and undoes its changes on RollBack.
    /// </summary>
    public class SubTransaction : IDisposable
    {
        private TransactionStatus _status = TransactionStatus.Uninitialized;

        public SubTransaction(Document document) { }

        public TransactionStatus Start() => _status = TransactionStatus.Started;

        public TransactionStatus Commit() => _status = TransactionStatus.Committed;

        public TransactionStatus RollBack() => _status = TransactionStatus.RolledBack;

        public TransactionStatus GetStatus() => _status;

        public void Dispose() { }
    }
}

using System.Collections.Generic;
using System.Linq;

namespace JavaToCSharpConverter
{
    /// <summary>
    /// The databases TypeSearch keeps: the fields and methods of each class, filed under the class
    /// key (ClassStack.QualifiedClassName, "Outer::Inner"), the instance members also by name, and the local
    /// variables that are live in the method being converted, oldest first.
    /// </summary>
    internal abstract class TypeSearchBase
    {
        public readonly Dictionary<string, List<VariableNode>> Fields = new Dictionary<string, List<VariableNode>>();
        public readonly Dictionary<string, List<VariableNode>> FieldsByName = new Dictionary<string, List<VariableNode>>();
        public readonly Dictionary<string, List<ConvertedMethodInfo>> Methods = new Dictionary<string, List<ConvertedMethodInfo>>();
        public readonly Dictionary<string, List<ConvertedMethodInfo>> MethodsByName = new Dictionary<string, List<ConvertedMethodInfo>>();
        public readonly List<VariableNode> LocalVariables = new List<VariableNode>();
        private readonly List<ClassMembers> classMembers = new List<ClassMembers>();

        /// <summary>
        /// The method whose body is being converted; null outside a method.
        /// </summary>
        public ConvertedMethodInfo CurrentMethod { get; set; }

        public bool IsLocalVariable(string name)
        {
            return LocalVariables.Any(v => v.Name == name);
        }

        /// <summary>
        /// The variable a name stands for where the code is: the innermost local variable, else a
        /// field of the current class, else a field of the nearest outer class that has one.
        /// </summary>
        public VariableNode FindVariable(string name)
        {
            for (int i = LocalVariables.Count - 1; i >= 0; i--)
            {
                if (LocalVariables[i].Name == name)
                    return LocalVariables[i];
            }
            var classKeys = new List<string> { ClassStack.Instance.QualifiedClassName };
            classKeys.AddRange(ClassStack.Instance.OuterClassKeys);
            foreach (string classKey in classKeys)
            {
                List<VariableNode> classFields;
                if (Fields.TryGetValue(classKey, out classFields))
                {
                    VariableNode field = classFields.FirstOrDefault(f => f.Name == name);
                    if (field != null)
                        return field;
                }
            }
            return null;
        }

        /// <summary>
        /// The member record of the class being converted, made when first asked for; null
        /// outside a class.
        /// </summary>
        public ClassMembers CurrentClassMembers
        {
            get
            {
                string classKey = ClassStack.Instance.QualifiedClassName;
                if (classKey.Length == 0)
                    return null;
                int typeParameterCount = ClassStack.Instance.CurrentTypeParameterCount;
                ClassMembers members = GetClassMembers(classKey, typeParameterCount);
                if (members == null)
                {
                    members = new ClassMembers(classKey, typeParameterCount);
                    classMembers.Add(members);
                }
                return members;
            }
        }

        /// <summary>
        /// The member record of a class by its key and number of type parameters, or null when
        /// that class has none.
        /// </summary>
        public ClassMembers GetClassMembers(string classKey, int typeParameterCount)
        {
            return classMembers.FirstOrDefault(m => m.ClassKey == classKey && m.TypeParameterCount == typeParameterCount);
        }

        protected void ClearDatabases()
        {
            Fields.Clear();
            FieldsByName.Clear();
            Methods.Clear();
            MethodsByName.Clear();
            LocalVariables.Clear();
            classMembers.Clear();
            CurrentMethod = null;
            MethodOverloads.Clear();
            HeapTypes.Clear();
        }
    }

    /// <summary>
    /// The members recorded for one class: its fields (with where they come from), its methods,
    /// and whether it declares an instance constructor.
    /// </summary>
    internal class ClassMembers
    {
        public string ClassKey { get; private set; }

        public int TypeParameterCount { get; private set; }

        public Dictionary<string, CodeOrigin> FieldOrigins { get; private set; } = new Dictionary<string, CodeOrigin>();

        public List<string> StaticFields { get; private set; } = new List<string>();

        public List<ConvertedMethodInfo> Methods { get; private set; } = new List<ConvertedMethodInfo>();

        public bool HasConstructor { get; private set; }

        public ClassMembers(string classKey, int typeParameterCount)
        {
            ClassKey = classKey;
            TypeParameterCount = typeParameterCount;
        }

        public void RegisterField(string name, bool isStatic, CodeOrigin origin)
        {
            FieldOrigins[name] = origin;
            if (isStatic && !StaticFields.Contains(name))
                StaticFields.Add(name);
        }

        public void RegisterMethod(ConvertedMethodInfo method)
        {
            Methods.Add(method);
        }

        public void SetHasConstructor()
        {
            HasConstructor = true;
        }
    }
}

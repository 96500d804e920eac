/*
 * Same empty, repeatable assembly attribute as in the other lettered namespaces; the name argument
 * is discarded.
 */
namespace vc.cppcli.attributes.i
{
    using System;
    using System.Runtime.CompilerServices;

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple=true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string name)
        {
        }
    }
}

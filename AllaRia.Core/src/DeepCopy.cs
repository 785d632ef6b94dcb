/*
 * Declares two empty attribute classes, DeepCopy and NotCloneable, with no members.
 */
using System;

namespace AllaRia.Core
{
    public class DeepCopy:System.Attribute
    {
    }

    public class NotCloneable : System.Attribute
    {
    }
}

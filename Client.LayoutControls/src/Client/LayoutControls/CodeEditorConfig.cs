/*
 * Declares a set of internal sealed classes, grouped into regions by name prefix, that hold only
 * static fields typed as their own class. Every class has a static readonly field named
 * versionList, and eleven also have a second one named previousOutput. None of the classes has a
 * method, a declared constructor, an instance field or a static constructor, and nothing in the
 * file assigns any field, so each field holds the default null of a reference type. The classes
 * never refer to one another, so no data passes between them, they share no state and no call
 * order applies.
 */
namespace Client.LayoutControls
{
    #region ICONEDITOR TREENODE

    //----------------------------------------
    internal sealed class IconLoaderTreeNodeEditor
    {
        /// <summary>
        /// Static means there is one slot for the whole type, not one per instance. Readonly means
        /// it can be set only by an initializer on this declaration or by this type's static
        /// constructor. Neither exists here, so reading IconLoaderTreeNodeEditor.versionList gives
        /// null.
        /// </summary>
        protected internal static readonly IconLoaderTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class IconManagerTreeNodeEditor
    {
        /// <summary>
        /// The class is sealed, so no type can derive from it. That leaves the protected half of
        /// protected internal with nothing to grant, and the field is reachable from any code in
        /// this assembly, the same as the plain internal fields further down.
        /// </summary>
        protected internal static readonly IconManagerTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class IconQueueTreeNodeEditor
    {
        /// <summary>
        /// Reading this field gives null. Any call made through it, such as
        /// IconQueueTreeNodeEditor.versionList.ToString(), throws a NullReferenceException, so code
        /// that dereferences it needs a null test first.
        /// </summary>
        protected internal static readonly IconQueueTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class IconResolverTreeNodeEditor
    {
        /// <summary>
        /// Plain internal: readable from anywhere in this assembly and from nowhere outside it.
        /// That is the same reach as its protected internal neighbours.
        /// </summary>
        internal static readonly IconResolverTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class IconScopeTreeNodeEditor
    {
        /// <summary>
        /// The class declares no constructor, so the compiler supplies a public parameterless one.
        /// An instance made with it carries no state, because the only member is static. C# lets
        /// this field be read only through the type name, never through an instance.
        /// </summary>
        protected internal static readonly IconScopeTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class IconSerializerTreeNodeEditor
    {
        /// <summary>
        /// Because the field is readonly, an assignment from any other class, or from an instance
        /// method of this class, does not compile. Such an assignment has to go in an initializer
        /// here or in a static constructor of IconSerializerTreeNodeEditor.
        /// </summary>
        internal static readonly IconSerializerTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class IconServiceTreeNodeEditor
    {
        /// <summary>
        /// Same shape as the other Icon entries: one static readonly slot of its own type,
        /// unassigned, so it holds null.
        /// </summary>
        protected internal static readonly IconServiceTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class IconStreamTreeNodeEditor
    {
        /// <summary>
        /// A static field may have the declaring class as its type without any layout recursion,
        /// because static fields are not stored inside instances.
        /// </summary>
        internal static readonly IconStreamTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class IconTableTreeNodeEditor
    {
        /// <summary>
        /// Internal and readonly, with no initializer, so a read from elsewhere in the assembly
        /// returns null.
        /// </summary>
        internal static readonly IconTableTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class IconTokenTreeNodeEditor
    {
        /// <summary>
        /// No code in the file reads or writes this field.
        /// </summary>
        internal static readonly IconTokenTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class IconTreeTreeNodeEditor
    {
        /// <summary>
        /// Protected internal on a sealed class, so it is reachable assembly-wide. It holds null
        /// because nothing assigns it.
        /// </summary>
        protected internal static readonly IconTreeTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class IconTypeTreeNodeEditor
    {
        /// <summary>
        /// Ends the Icon region. Like every field above it, this one is static, readonly and
        /// unassigned.
        /// </summary>
        internal static readonly IconTypeTreeNodeEditor versionList; 
    }
    
    #endregion
    
    #region IMAGEEDITOR TREENODE

    //----------------------------------------
    internal sealed class ImageCollectionTreeNodeEditor
    {
        /// <summary>
        /// Opens the Image region, which repeats the same pattern as the Icon region. One static
        /// readonly self-typed field, with no initializer, holding null.
        /// </summary>
        internal static readonly ImageCollectionTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class ImageConverterTreeNodeEditor
    {
        /// <summary>
        /// Reached only through ImageConverterTreeNodeEditor.versionList, since C# does not allow
        /// static members to be read through an instance reference.
        /// </summary>
        internal static readonly ImageConverterTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class ImageContextTreeNodeEditor
    {
        /// <summary>
        /// The effective reach is internal, because the sealed class can have no subclass for the
        /// protected part to serve.
        /// </summary>
        protected internal static readonly ImageContextTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class ImageDesignerTreeNodeEditor
    {
        /// <summary>
        /// Unassigned static readonly reference, so its value is null when any code in the assembly
        /// reads it.
        /// </summary>
        protected internal static readonly ImageDesignerTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class ImageDictionaryTreeNodeEditor
    {
        /// <summary>
        /// One slot shared by all code in the assembly, not per instance, and it holds null.
        /// </summary>
        protected internal static readonly ImageDictionaryTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class ImageLoaderTreeNodeEditor
    {
        /// <summary>
        /// A read of ImageLoaderTreeNodeEditor.versionList followed by a member call throws
        /// NullReferenceException, because the slot is null.
        /// </summary>
        protected internal static readonly ImageLoaderTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class ImageOptionsTreeNodeEditor
    {
        /// <summary>
        /// Readonly rules out assignment anywhere except a field initializer or a static
        /// constructor of this same class. Neither exists, so the value is null.
        /// </summary>
        protected internal static readonly ImageOptionsTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class ImageSettingsTreeNodeEditor
    {
        /// <summary>
        /// First of two static slots in this class. Each slot is separate, so setting one would not
        /// change the other.
        /// </summary>
        internal static readonly ImageSettingsTreeNodeEditor versionList;
        /// <summary>
        /// Declared the same way as versionList but as a distinct field. While both hold null, a
        /// reference comparison ImageSettingsTreeNodeEditor.versionList ==
        /// ImageSettingsTreeNodeEditor.previousOutput evaluates to true.
        /// </summary>
        protected internal static readonly ImageSettingsTreeNodeEditor previousOutput;
    }

    //----------------------------------------
    internal sealed class ImageStackTreeNodeEditor
    {
        /// <summary>
        /// Protected internal in a sealed class, so it can be reached from anywhere in the
        /// assembly. Its value is null.
        /// </summary>
        protected internal static readonly ImageStackTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class ImageTableTreeNodeEditor
    {
        /// <summary>
        /// Internal, static and readonly, with nothing assigned, so it holds null.
        /// </summary>
        internal static readonly ImageTableTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class ImageTokenTreeNodeEditor
    {
        /// <summary>
        /// Has the same shape as the other Image entries: one null static slot whose type is the
        /// class itself.
        /// </summary>
        protected internal static readonly ImageTokenTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class ImageTreeNodeEditor
    {
        /// <summary>
        /// No instance members exist, so instances of ImageTreeNodeEditor are indistinguishable
        /// from one another apart from identity.
        /// </summary>
        protected internal static readonly ImageTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class ImageTreeTreeNodeEditor
    {
        /// <summary>
        /// Reads return null, because no initializer or static constructor sets this field.
        /// </summary>
        internal static readonly ImageTreeTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class ImageTypeTreeNodeEditor
    {
        /// <summary>
        /// Ends the Image region. The field is static, readonly and unassigned.
        /// </summary>
        protected internal static readonly ImageTypeTreeNodeEditor versionList; 
    }
    
    #endregion

    #region LINEEDITOR TREENODE

    //----------------------------------------
    internal sealed class LineAttributeTreeNodeEditor
    {
        /// <summary>
        /// Opens the Line region, which has the largest number of classes in the file. Every class
        /// in it follows the single-field pattern, and none has a second field.
        /// </summary>
        protected internal static readonly LineAttributeTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class LineCollectionTreeNodeEditor
    {
        /// <summary>
        /// Internal, readonly, and null because it is never set.
        /// </summary>
        internal static readonly LineCollectionTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class LineContextTreeNodeEditor
    {
        /// <summary>
        /// Read through the type name only. Its value is null.
        /// </summary>
        internal static readonly LineContextTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class LineConverterTreeNodeEditor
    {
        /// <summary>
        /// The protected modifier adds nothing on a sealed class, so access works exactly as
        /// internal.
        /// </summary>
        protected internal static readonly LineConverterTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class LineDesignerTreeNodeEditor
    {
        /// <summary>
        /// No initializer and no static constructor, so this readonly slot keeps its default of
        /// null.
        /// </summary>
        protected internal static readonly LineDesignerTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class LineEditorTreeNodeEditor
    {
        /// <summary>
        /// One static slot typed as its own class. A member call through it throws
        /// NullReferenceException while it is null.
        /// </summary>
        internal static readonly LineEditorTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class LineEventArgsTreeNodeEditor
    {
        /// <summary>
        /// Holds null. No code in the file reads or writes it.
        /// </summary>
        internal static readonly LineEventArgsTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class LineFactoryTreeNodeEditor
    {
        /// <summary>
        /// Static readonly: any new assignment has to go in this declaration or in a static
        /// constructor of LineFactoryTreeNodeEditor.
        /// </summary>
        internal static readonly LineFactoryTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class LineHelperTreeNodeEditor
    {
        /// <summary>
        /// Effectively internal because the class is sealed. Its value is null.
        /// </summary>
        protected internal static readonly LineHelperTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class LineInfoTreeNodeEditor
    {
        /// <summary>
        /// Unassigned static field of its own type, so it holds null.
        /// </summary>
        protected internal static readonly LineInfoTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class LineInvokerTreeNodeEditor
    {
        /// <summary>
        /// Protected internal self-typed static field, readable across the assembly and null.
        /// </summary>
        protected internal static readonly LineInvokerTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class LineLayoutTreeNodeEditor
    {
        /// <summary>
        /// Has the same pattern as its neighbours, with no members beyond this null slot.
        /// </summary>
        protected internal static readonly LineLayoutTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class LineListTreeNodeEditor
    {
        /// <summary>
        /// Internal static readonly field. It is null because no code assigns it.
        /// </summary>
        internal static readonly LineListTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class LineLoaderTreeNodeEditor
    {
        /// <summary>
        /// A read returns null, so a caller that dereferences it needs a null test.
        /// </summary>
        internal static readonly LineLoaderTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class LineManagerTreeNodeEditor
    {
        /// <summary>
        /// Sealed class, so protected internal gives assembly-wide reach. The field holds null.
        /// </summary>
        protected internal static readonly LineManagerTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class LineOptionsTreeNodeEditor
    {
        /// <summary>
        /// Has one null static slot and no other state.
        /// </summary>
        internal static readonly LineOptionsTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class LineQueueTreeNodeEditor
    {
        /// <summary>
        /// Readonly and without an initializer, so it is null for code that reads it.
        /// </summary>
        protected internal static readonly LineQueueTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class LineScopeTreeNodeEditor
    {
        /// <summary>
        /// Effectively internal. Its default value is null.
        /// </summary>
        protected internal static readonly LineScopeTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class LineServiceTreeNodeEditor
    {
        /// <summary>
        /// Internal static readonly field with no assignment anywhere in the file.
        /// </summary>
        internal static readonly LineServiceTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class LineSetTreeNodeEditor
    {
        /// <summary>
        /// Only the type name can reach this field. Its value is null.
        /// </summary>
        internal static readonly LineSetTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class LineSettingsTreeNodeEditor
    {
        /// <summary>
        /// A static slot of the class's own type, left at null.
        /// </summary>
        internal static readonly LineSettingsTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class LineSiteTreeNodeEditor
    {
        /// <summary>
        /// The protected part is unusable in a sealed class, so the reach is the assembly. The
        /// field holds null.
        /// </summary>
        protected internal static readonly LineSiteTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class LineTreeNodeEditor
    {
        /// <summary>
        /// Unassigned, so a member call through LineTreeNodeEditor.versionList throws
        /// NullReferenceException.
        /// </summary>
        protected internal static readonly LineTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class LineTypeTreeNodeEditor
    {
        /// <summary>
        /// Ends the Line region with the same single null field.
        /// </summary>
        internal static readonly LineTypeTreeNodeEditor versionList; 
    }
    
    #endregion
    
    #region MEMORYEDITOR TREENODE
    
    //----------------------------------------
    internal sealed class MemoryAttributeTreeNodeEditor
    {
        /// <summary>
        /// Opens the Memory region. Internal static readonly self-typed field, holding null.
        /// </summary>
        internal static readonly MemoryAttributeTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MemoryCollectionTreeNodeEditor
    {
        /// <summary>
        /// Protected internal on a sealed class, which works as internal. Its value is null.
        /// </summary>
        protected internal static readonly MemoryCollectionTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MemoryDesignerTreeNodeEditor
    {
        /// <summary>
        /// First of this class's two slots, declared protected internal. The other slot is plain
        /// internal, but sealing gives both the same assembly-wide reach.
        /// </summary>
        protected internal static readonly MemoryDesignerTreeNodeEditor versionList; 
        /// <summary>
        /// A separate null slot from versionList on the same class. Writing to either one would
        /// need an initializer here or a static constructor in MemoryDesignerTreeNodeEditor.
        /// </summary>
        internal static readonly MemoryDesignerTreeNodeEditor previousOutput;
    }
    
    //----------------------------------------
    internal sealed class MemoryEventArgsTreeNodeEditor
    {
        /// <summary>
        /// Static, readonly and never assigned, so it holds null.
        /// </summary>
        protected internal static readonly MemoryEventArgsTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MemoryFactoryTreeNodeEditor
    {
        /// <summary>
        /// Internal self-typed static field whose value is null.
        /// </summary>
        internal static readonly MemoryFactoryTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MemoryInfoTreeNodeEditor
    {
        /// <summary>
        /// Read through the type name. No code in the file sets it, so it is null.
        /// </summary>
        protected internal static readonly MemoryInfoTreeNodeEditor versionList;
    }

    //----------------------------------------
    internal sealed class MemoryInvokerTreeNodeEditor
    {
        /// <summary>
        /// Effectively internal. Null until some initializer or static constructor of this type
        /// sets it, and none exists.
        /// </summary>
        protected internal static readonly MemoryInvokerTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class MemoryManagerTreeNodeEditor
    {
        /// <summary>
        /// Has the same single-field shape as the rest of the Memory region.
        /// </summary>
        protected internal static readonly MemoryManagerTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MemoryOptionsTreeNodeEditor
    {
        /// <summary>
        /// The protected part of the modifier is moot because the class is sealed. The field holds
        /// null.
        /// </summary>
        protected internal static readonly MemoryOptionsTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MemoryQueueTreeNodeEditor
    {
        /// <summary>
        /// A member call through this field throws NullReferenceException, because nothing assigns
        /// it.
        /// </summary>
        protected internal static readonly MemoryQueueTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MemoryResolverTreeNodeEditor
    {
        /// <summary>
        /// Internal static readonly with a null value.
        /// </summary>
        internal static readonly MemoryResolverTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MemoryScopeTreeNodeEditor
    {
        /// <summary>
        /// One shared slot for the type, not per instance. It holds null.
        /// </summary>
        protected internal static readonly MemoryScopeTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MemorySerializerTreeNodeEditor
    {
        /// <summary>
        /// Readonly self-typed field with no initializer. Its value is null.
        /// </summary>
        protected internal static readonly MemorySerializerTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MemorySettingsTreeNodeEditor
    {
        /// <summary>
        /// Reachable assembly-wide. Its default null is never replaced.
        /// </summary>
        protected internal static readonly MemorySettingsTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MemoryTableTreeNodeEditor
    {
        /// <summary>
        /// Protected internal, sealed, unassigned, so it is null.
        /// </summary>
        protected internal static readonly MemoryTableTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class MemoryTypeTreeNodeEditor
    {
        /// <summary>
        /// Ends the Memory region. Internal static readonly field that holds null.
        /// </summary>
        internal static readonly MemoryTypeTreeNodeEditor versionList; 
    }
    
    #endregion

    #region MENUEDITOR TREENODE

    //----------------------------------------
    internal sealed class MenuAttributeTreeNodeEditor
    {
        /// <summary>
        /// Opens the Menu region, where three classes carry a second field. This slot is protected
        /// internal and null.
        /// </summary>
        protected internal static readonly MenuAttributeTreeNodeEditor versionList; 
        /// <summary>
        /// Distinct from versionList, and likewise null. Because the class is sealed, its plain
        /// internal modifier gives the same reach as its sibling's.
        /// </summary>
        internal static readonly MenuAttributeTreeNodeEditor previousOutput;
    }
    
    //----------------------------------------
    internal sealed class MenuEditorTreeNodeEditor
    {
        /// <summary>
        /// Single null static slot typed as the class itself.
        /// </summary>
        protected internal static readonly MenuEditorTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MenuEventArgsTreeNodeEditor
    {
        /// <summary>
        /// Internal readonly field. Nothing assigns it, so reads return null.
        /// </summary>
        internal static readonly MenuEventArgsTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MenuFactoryTreeNodeEditor
    {
        /// <summary>
        /// Effectively internal because of sealing. Its value is null.
        /// </summary>
        protected internal static readonly MenuFactoryTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MenuHelperTreeNodeEditor
    {
        /// <summary>
        /// Static and readonly with no initializer, so it is null.
        /// </summary>
        protected internal static readonly MenuHelperTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MenuInfoTreeNodeEditor
    {
        /// <summary>
        /// Reached only through MenuInfoTreeNodeEditor.versionList. Its value is null.
        /// </summary>
        protected internal static readonly MenuInfoTreeNodeEditor versionList;
    }

    //----------------------------------------
    internal sealed class MenuInvokerTreeNodeEditor
    {
        /// <summary>
        /// First of two slots on this class. Each is its own static storage, both hold null, and
        /// changing one would not affect the other.
        /// </summary>
        protected internal static readonly MenuInvokerTreeNodeEditor versionList; 
        /// <summary>
        /// Internal companion field. Comparing it to versionList by reference gives true while both
        /// are null.
        /// </summary>
        internal static readonly MenuInvokerTreeNodeEditor previousOutput;
    }
    
    //----------------------------------------
    internal sealed class MenuItemAttributeTreeNodeEditor
    {
        /// <summary>
        /// The MenuItem entries begin here and follow the same pattern: one null self-typed static
        /// field each.
        /// </summary>
        protected internal static readonly MenuItemAttributeTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MenuItemCollectionTreeNodeEditor
    {
        /// <summary>
        /// Protected internal in a sealed class, which works as internal. It holds null.
        /// </summary>
        protected internal static readonly MenuItemCollectionTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MenuItemContextTreeNodeEditor
    {
        /// <summary>
        /// Unassigned readonly slot, so a member call through it throws NullReferenceException.
        /// </summary>
        protected internal static readonly MenuItemContextTreeNodeEditor versionList; 
    }
    //----------------------------------------
    internal sealed class MenuItemDictionaryTreeNodeEditor
    {
        /// <summary>
        /// Static, readonly and null.
        /// </summary>
        protected internal static readonly MenuItemDictionaryTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MenuItemEditorTreeNodeEditor
    {
        /// <summary>
        /// Internal field read through the type name. Its value is null.
        /// </summary>
        internal static readonly MenuItemEditorTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MenuItemEventArgsTreeNodeEditor
    {
        /// <summary>
        /// Effectively internal. No initializer, so null.
        /// </summary>
        protected internal static readonly MenuItemEventArgsTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MenuItemFactoryTreeNodeEditor
    {
        /// <summary>
        /// Internal static readonly slot that is never set.
        /// </summary>
        internal static readonly MenuItemFactoryTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MenuItemInfoTreeNodeEditor
    {
        /// <summary>
        /// Holds the default null of its reference type.
        /// </summary>
        internal static readonly MenuItemInfoTreeNodeEditor versionList;
    }

    //----------------------------------------
    internal sealed class MenuItemLayoutTreeNodeEditor
    {
        /// <summary>
        /// Any assignment would have to be added as an initializer here or in a static constructor
        /// of MenuItemLayoutTreeNodeEditor.
        /// </summary>
        internal static readonly MenuItemLayoutTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MenuItemProviderTreeNodeEditor
    {
        /// <summary>
        /// The protected part is unusable in a sealed class, so the field is reachable
        /// assembly-wide. It holds null.
        /// </summary>
        protected internal static readonly MenuItemProviderTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MenuItemQueueTreeNodeEditor
    {
        /// <summary>
        /// Has the same single-field shape as its neighbours. Its value is null.
        /// </summary>
        protected internal static readonly MenuItemQueueTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MenuItemSerializerTreeNodeEditor
    {
        /// <summary>
        /// Self-typed static slot, never assigned.
        /// </summary>
        protected internal static readonly MenuItemSerializerTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class MenuItemServiceTreeNodeEditor
    {
        /// <summary>
        /// Internal readonly field with a null value.
        /// </summary>
        internal static readonly MenuItemServiceTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MenuItemSettingsTreeNodeEditor
    {
        /// <summary>
        /// Protected internal works as internal here. The field holds null.
        /// </summary>
        protected internal static readonly MenuItemSettingsTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MenuItemStreamTreeNodeEditor
    {
        /// <summary>
        /// A read returns null. Callers that dereference it need a null test.
        /// </summary>
        internal static readonly MenuItemStreamTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MenuItemTokenTreeNodeEditor
    {
        /// <summary>
        /// Internal, static and readonly, holding null.
        /// </summary>
        internal static readonly MenuItemTokenTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MenuItemTreeTreeNodeEditor
    {
        /// <summary>
        /// Ends the MenuItem entries. The field is null.
        /// </summary>
        protected internal static readonly MenuItemTreeTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class MenuListTreeNodeEditor
    {
        /// <summary>
        /// Internal self-typed static field that nothing sets.
        /// </summary>
        internal static readonly MenuListTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MenuOptionsTreeNodeEditor
    {
        /// <summary>
        /// Effectively internal, and null.
        /// </summary>
        protected internal static readonly MenuOptionsTreeNodeEditor versionList;
    }

    //----------------------------------------
    internal sealed class MenuProviderTreeNodeEditor
    {
        /// <summary>
        /// One static slot for the type. Its value is null.
        /// </summary>
        internal static readonly MenuProviderTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MenuQueueTreeNodeEditor
    {
        /// <summary>
        /// First of this class's two fields, declared protected internal, and null.
        /// </summary>
        protected internal static readonly MenuQueueTreeNodeEditor versionList; 
        /// <summary>
        /// Second, separate slot with internal access. It is null as well, so the two compare equal
        /// by reference.
        /// </summary>
        internal static readonly MenuQueueTreeNodeEditor previousOutput;
    }

    //----------------------------------------
    internal sealed class MenuSerializerTreeNodeEditor
    {
        /// <summary>
        /// Unassigned readonly field whose value is null.
        /// </summary>
        protected internal static readonly MenuSerializerTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class MenuServiceTreeNodeEditor
    {
        /// <summary>
        /// Internal static readonly field that holds null.
        /// </summary>
        internal static readonly MenuServiceTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MenuSettingsTreeNodeEditor
    {
        /// <summary>
        /// Has the same shape as the other Menu entries.
        /// </summary>
        internal static readonly MenuSettingsTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MenuStreamTreeNodeEditor
    {
        /// <summary>
        /// Ends the Menu region. Protected internal field, effectively internal, that holds null.
        /// </summary>
        protected internal static readonly MenuStreamTreeNodeEditor versionList; 
    }
    
    #endregion
    
    #region METHODEDITOR TREENODE
    
    //----------------------------------------
    internal sealed class MethodAttributeTreeNodeEditor
    {
        /// <summary>
        /// Opens the Method region, where every class has a single field. Internal static readonly,
        /// and null.
        /// </summary>
        internal static readonly MethodAttributeTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MethodContextTreeNodeEditor
    {
        /// <summary>
        /// Read through the type name only. Its value is null.
        /// </summary>
        internal static readonly MethodContextTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MethodDictionaryTreeNodeEditor
    {
        /// <summary>
        /// Sealed class, so protected internal reaches the same code as internal. It holds null.
        /// </summary>
        protected internal static readonly MethodDictionaryTreeNodeEditor versionList; 
    }
    //----------------------------------------
    internal sealed class MethodEventArgsTreeNodeEditor
    {
        /// <summary>
        /// Static, readonly and unassigned.
        /// </summary>
        protected internal static readonly MethodEventArgsTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MethodHelperTreeNodeEditor
    {
        /// <summary>
        /// A member call through it throws NullReferenceException while it stays null.
        /// </summary>
        protected internal static readonly MethodHelperTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MethodInfoTreeNodeEditor
    {
        /// <summary>
        /// Internal field with no initializer, so null.
        /// </summary>
        internal static readonly MethodInfoTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MethodLoaderTreeNodeEditor
    {
        /// <summary>
        /// Effectively internal. Its value is null.
        /// </summary>
        protected internal static readonly MethodLoaderTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MethodManagerTreeNodeEditor
    {
        /// <summary>
        /// One shared slot typed as the class itself. It holds null.
        /// </summary>
        protected internal static readonly MethodManagerTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MethodProviderTreeNodeEditor
    {
        /// <summary>
        /// Readonly, so only an initializer here or a static constructor of this type could set it.
        /// Neither exists.
        /// </summary>
        protected internal static readonly MethodProviderTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class MethodQueueTreeNodeEditor
    {
        /// <summary>
        /// Protected internal with null as its value.
        /// </summary>
        protected internal static readonly MethodQueueTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MethodSetTreeNodeEditor
    {
        /// <summary>
        /// Internal static readonly field that is never assigned.
        /// </summary>
        internal static readonly MethodSetTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MethodSettingsTreeNodeEditor
    {
        /// <summary>
        /// Has the same single-field pattern as the rest of the region.
        /// </summary>
        protected internal static readonly MethodSettingsTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MethodSiteTreeNodeEditor
    {
        /// <summary>
        /// Holds null. No code in the file reads it.
        /// </summary>
        internal static readonly MethodSiteTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MethodStackTreeNodeEditor
    {
        /// <summary>
        /// Effectively internal, and null.
        /// </summary>
        protected internal static readonly MethodStackTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MethodStreamTreeNodeEditor
    {
        /// <summary>
        /// Internal self-typed slot with a null value.
        /// </summary>
        internal static readonly MethodStreamTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class MethodTokenTreeNodeEditor
    {
        /// <summary>
        /// Ends the Method region. Static readonly field, null.
        /// </summary>
        internal static readonly MethodTokenTreeNodeEditor versionList; 
    }
    
    #endregion
    
    #region NETWORKEDITOR TREENODE

      //----------------------------------------
    internal sealed class NetworkCollectionTreeNodeEditor
    {
        /// <summary>
        /// Opens the Network region, which has three two-field classes. Here the internal field
        /// comes first and the protected internal one second, the reverse of some earlier pairs.
        /// Sealing makes both reach the same code.
        /// </summary>
        internal static readonly NetworkCollectionTreeNodeEditor versionList;
        /// <summary>
        /// Separate static slot from versionList. Both are null, and writing one would leave the
        /// other unchanged.
        /// </summary>
        protected internal static readonly NetworkCollectionTreeNodeEditor previousOutput; 
    }
    //----------------------------------------
    internal sealed class NetworkContextTreeNodeEditor
    {
        /// <summary>
        /// Single protected internal field that holds null.
        /// </summary>
        protected internal static readonly NetworkContextTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NetworkConverterTreeNodeEditor
    {
        /// <summary>
        /// Unassigned readonly slot, so reads return null.
        /// </summary>
        protected internal static readonly NetworkConverterTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NetworkEventArgsTreeNodeEditor
    {
        /// <summary>
        /// Effectively internal. Its value is null.
        /// </summary>
        protected internal static readonly NetworkEventArgsTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NetworkFactoryTreeNodeEditor
    {
        /// <summary>
        /// Static self-typed field with no initializer.
        /// </summary>
        protected internal static readonly NetworkFactoryTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NetworkHelperTreeNodeEditor
    {
        /// <summary>
        /// A member call through this field throws NullReferenceException.
        /// </summary>
        protected internal static readonly NetworkHelperTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NetworkManagerTreeNodeEditor
    {
        /// <summary>
        /// First of a pair. Protected internal, and null.
        /// </summary>
        protected internal static readonly NetworkManagerTreeNodeEditor versionList; 
        /// <summary>
        /// Internal companion slot, also null, so it is equal by reference to versionList.
        /// </summary>
        internal static readonly NetworkManagerTreeNodeEditor previousOutput;
    }
    
    //----------------------------------------
    internal sealed class NetworkOptionsTreeNodeEditor
    {
        /// <summary>
        /// Internal static readonly field with a null value.
        /// </summary>
        internal static readonly NetworkOptionsTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NetworkProviderTreeNodeEditor
    {
        /// <summary>
        /// Read through the type name only. It holds null.
        /// </summary>
        internal static readonly NetworkProviderTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NetworkQueueTreeNodeEditor
    {
        /// <summary>
        /// Internal first field of a pair. It is null.
        /// </summary>
        internal static readonly NetworkQueueTreeNodeEditor versionList; 
        /// <summary>
        /// Protected internal second field, independent of versionList. It is likewise null.
        /// </summary>
        protected internal static readonly NetworkQueueTreeNodeEditor previousOutput; 
    }

    //----------------------------------------
    internal sealed class NetworkResolverTreeNodeEditor
    {
        /// <summary>
        /// Effectively internal because the class is sealed. Its value is null.
        /// </summary>
        protected internal static readonly NetworkResolverTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NetworkSerializerTreeNodeEditor
    {
        /// <summary>
        /// Static, readonly and never set.
        /// </summary>
        internal static readonly NetworkSerializerTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class NetworkServiceTreeNodeEditor
    {
        /// <summary>
        /// Holds the default null of its reference type.
        /// </summary>
        protected internal static readonly NetworkServiceTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NetworkSettingsTreeNodeEditor
    {
        /// <summary>
        /// Protected internal on a sealed class, so it is reachable assembly-wide. It holds null.
        /// </summary>
        protected internal static readonly NetworkSettingsTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NetworkStreamTreeNodeEditor
    {
        /// <summary>
        /// Internal field with a null value.
        /// </summary>
        internal static readonly NetworkStreamTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NetworkTableTreeNodeEditor
    {
        /// <summary>
        /// Has the same single-slot pattern as its neighbours.
        /// </summary>
        internal static readonly NetworkTableTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NetworkTreeTreeNodeEditor
    {
        /// <summary>
        /// Ends the Network region. Internal static readonly field, null.
        /// </summary>
        internal static readonly NetworkTreeTreeNodeEditor versionList; 
    }
    
    #endregion

    #region NODEEDITOR TREENODE

    //----------------------------------------
    internal sealed class NodeContextTreeNodeEditor
    {
        /// <summary>
        /// Opens the Node region. Internal self-typed static field that holds null.
        /// </summary>
        internal static readonly NodeContextTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NodeConverterTreeNodeEditor
    {
        /// <summary>
        /// Effectively internal. Its value is null.
        /// </summary>
        protected internal static readonly NodeConverterTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NodeHelperTreeNodeEditor
    {
        /// <summary>
        /// Readonly with no initializer or static constructor, so null.
        /// </summary>
        protected internal static readonly NodeHelperTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class NodeInvokerTreeNodeEditor
    {
        /// <summary>
        /// First of this class's two slots, declared internal, and null.
        /// </summary>
        internal static readonly NodeInvokerTreeNodeEditor versionList; 
        /// <summary>
        /// Protected internal second slot. It is separate storage, and null as well.
        /// </summary>
        protected internal static readonly NodeInvokerTreeNodeEditor previousOutput; 
    }

    //----------------------------------------
    internal sealed class NodeLayoutTreeNodeEditor
    {
        /// <summary>
        /// Internal static readonly field, never assigned.
        /// </summary>
        internal static readonly NodeLayoutTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NodeLoaderTreeNodeEditor
    {
        /// <summary>
        /// A read returns null, so dereferencing needs a null test.
        /// </summary>
        internal static readonly NodeLoaderTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NodeManagerTreeNodeEditor
    {
        /// <summary>
        /// Holds null. The class has no other members.
        /// </summary>
        internal static readonly NodeManagerTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NodeOptionsTreeNodeEditor
    {
        /// <summary>
        /// Internal, readonly and null.
        /// </summary>
        internal static readonly NodeOptionsTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class NodeProviderTreeNodeEditor
    {
        /// <summary>
        /// The protected part is moot for a sealed class. The field holds null.
        /// </summary>
        protected internal static readonly NodeProviderTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NodeQueueTreeNodeEditor
    {
        /// <summary>
        /// Has the same shape as the other Node entries.
        /// </summary>
        protected internal static readonly NodeQueueTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NodeResolverTreeNodeEditor
    {
        /// <summary>
        /// Internal self-typed slot whose value is null.
        /// </summary>
        internal static readonly NodeResolverTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NodeServiceTreeNodeEditor
    {
        /// <summary>
        /// Effectively internal. It holds null.
        /// </summary>
        protected internal static readonly NodeServiceTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NodeSetTreeNodeEditor
    {
        /// <summary>
        /// Static and readonly with no assignment.
        /// </summary>
        protected internal static readonly NodeSetTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class NodeSiteTreeNodeEditor
    {
        /// <summary>
        /// A member call through it throws NullReferenceException.
        /// </summary>
        protected internal static readonly NodeSiteTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NodeStackTreeNodeEditor
    {
        /// <summary>
        /// Protected internal with a null value.
        /// </summary>
        protected internal static readonly NodeStackTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NodeTableTreeNodeEditor
    {
        /// <summary>
        /// Internal static field, never set.
        /// </summary>
        internal static readonly NodeTableTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NodeTokenTreeNodeEditor
    {
        /// <summary>
        /// Read through the type name. Its value is null.
        /// </summary>
        protected internal static readonly NodeTokenTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NodeTreeNodeEditor
    {
        /// <summary>
        /// Holds the default null.
        /// </summary>
        internal static readonly NodeTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class NodeTreeTreeNodeEditor
    {
        /// <summary>
        /// Ends the Node region. Internal static readonly field, null.
        /// </summary>
        internal static readonly NodeTreeTreeNodeEditor versionList; 
    }
    #endregion

    #region OPTIONSEDITOR TREENODE

    //----------------------------------------
    internal sealed class OptionsAttributeTreeNodeEditor
    {
        /// <summary>
        /// Opens the Options region. Protected internal works as internal here, and the field is
        /// null.
        /// </summary>
        protected internal static readonly OptionsAttributeTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OptionsCollectionTreeNodeEditor
    {
        /// <summary>
        /// Unassigned static readonly slot.
        /// </summary>
        protected internal static readonly OptionsCollectionTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OptionsContextTreeNodeEditor
    {
        /// <summary>
        /// Internal field with a null value.
        /// </summary>
        internal static readonly OptionsContextTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OptionsConverterTreeNodeEditor
    {
        /// <summary>
        /// Effectively internal. It holds null.
        /// </summary>
        protected internal static readonly OptionsConverterTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OptionsDesignerTreeNodeEditor
    {
        /// <summary>
        /// Has the same single-field pattern as the rest of the region.
        /// </summary>
        protected internal static readonly OptionsDesignerTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OptionsEditorTreeNodeEditor
    {
        /// <summary>
        /// Static, readonly, self-typed, and null.
        /// </summary>
        protected internal static readonly OptionsEditorTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OptionsEventArgsTreeNodeEditor
    {
        /// <summary>
        /// A member call through it throws NullReferenceException.
        /// </summary>
        protected internal static readonly OptionsEventArgsTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OptionsFactoryTreeNodeEditor
    {
        /// <summary>
        /// Internal static readonly field, never assigned.
        /// </summary>
        internal static readonly OptionsFactoryTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OptionsHelperTreeNodeEditor
    {
        /// <summary>
        /// Protected internal in a sealed class. Its value is null.
        /// </summary>
        protected internal static readonly OptionsHelperTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OptionsInfoTreeNodeEditor
    {
        /// <summary>
        /// Holds null, since no initializer or static constructor sets it.
        /// </summary>
        protected internal static readonly OptionsInfoTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class OptionsListTreeNodeEditor
    {
        /// <summary>
        /// First of this class's two fields, declared protected internal, and null.
        /// </summary>
        protected internal static readonly OptionsListTreeNodeEditor versionList; 
        /// <summary>
        /// Separate internal slot. While both are null they compare equal by reference.
        /// </summary>
        internal static readonly OptionsListTreeNodeEditor previousOutput;
    }

    //----------------------------------------
    internal sealed class OptionsLoaderTreeNodeEditor
    {
        /// <summary>
        /// Effectively internal. Its value is null.
        /// </summary>
        protected internal static readonly OptionsLoaderTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OptionsManagerTreeNodeEditor
    {
        /// <summary>
        /// Internal field with no initializer.
        /// </summary>
        internal static readonly OptionsManagerTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OptionsOptionsTreeNodeEditor
    {
        /// <summary>
        /// Internal static readonly field that holds null.
        /// </summary>
        internal static readonly OptionsOptionsTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class OptionsQueueTreeNodeEditor
    {
        /// <summary>
        /// Read only through the type name. Its value is null.
        /// </summary>
        internal static readonly OptionsQueueTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OptionsResolverTreeNodeEditor
    {
        /// <summary>
        /// Has the same shape as its neighbours.
        /// </summary>
        internal static readonly OptionsResolverTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OptionsServiceTreeNodeEditor
    {
        /// <summary>
        /// The protected part adds nothing in a sealed class. The field holds null.
        /// </summary>
        protected internal static readonly OptionsServiceTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OptionsSetTreeNodeEditor
    {
        /// <summary>
        /// Unassigned readonly slot.
        /// </summary>
        protected internal static readonly OptionsSetTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OptionsSiteTreeNodeEditor
    {
        /// <summary>
        /// Internal, and null.
        /// </summary>
        internal static readonly OptionsSiteTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OptionsStackTreeNodeEditor
    {
        /// <summary>
        /// Static self-typed field that nothing sets.
        /// </summary>
        protected internal static readonly OptionsStackTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OptionsTableTreeNodeEditor
    {
        /// <summary>
        /// Effectively internal. It holds null.
        /// </summary>
        protected internal static readonly OptionsTableTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OptionsTokenTreeNodeEditor
    {
        /// <summary>
        /// Internal static readonly field with a null value.
        /// </summary>
        internal static readonly OptionsTokenTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OptionsTreeNodeEditor
    {
        /// <summary>
        /// A read returns null, so a caller that dereferences it needs a null test.
        /// </summary>
        protected internal static readonly OptionsTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OptionsTypeTreeNodeEditor
    {
        /// <summary>
        /// Ends the Options region. Protected internal field, null.
        /// </summary>
        protected internal static readonly OptionsTypeTreeNodeEditor versionList; 
    }
    
    #endregion

    #region OUTLINEEDITOR TREENODE

    //----------------------------------------
    internal sealed class OutlineCollectionTreeNodeEditor
    {
        /// <summary>
        /// Opens the Outline region, where every class has one field. This one is protected
        /// internal and null.
        /// </summary>
        protected internal static readonly OutlineCollectionTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OutlineContextTreeNodeEditor
    {
        /// <summary>
        /// Internal static readonly field, never assigned.
        /// </summary>
        internal static readonly OutlineContextTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OutlineDictionaryTreeNodeEditor
    {
        /// <summary>
        /// Effectively internal. Its value is null.
        /// </summary>
        protected internal static readonly OutlineDictionaryTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OutlineEditorTreeNodeEditor
    {
        /// <summary>
        /// Internal self-typed slot that holds null.
        /// </summary>
        internal static readonly OutlineEditorTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OutlineFactoryTreeNodeEditor
    {
        /// <summary>
        /// Has the same shape as its neighbours.
        /// </summary>
        internal static readonly OutlineFactoryTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OutlineHelperTreeNodeEditor
    {
        /// <summary>
        /// Readonly with no initializer, so it is null.
        /// </summary>
        protected internal static readonly OutlineHelperTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class OutlineInfoTreeNodeEditor
    {
        /// <summary>
        /// Internal field read through the type name. It holds null.
        /// </summary>
        internal static readonly OutlineInfoTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OutlineInvokerTreeNodeEditor
    {
        /// <summary>
        /// A member call through it throws NullReferenceException.
        /// </summary>
        internal static readonly OutlineInvokerTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OutlineListTreeNodeEditor
    {
        /// <summary>
        /// Protected internal in a sealed class, so it is reachable assembly-wide. Its value is
        /// null.
        /// </summary>
        protected internal static readonly OutlineListTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OutlineManagerTreeNodeEditor
    {
        /// <summary>
        /// Internal static readonly field with a null value.
        /// </summary>
        internal static readonly OutlineManagerTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OutlineOptionsTreeNodeEditor
    {
        /// <summary>
        /// Effectively internal, and null.
        /// </summary>
        protected internal static readonly OutlineOptionsTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class OutlineResolverTreeNodeEditor
    {
        /// <summary>
        /// Unassigned static slot.
        /// </summary>
        protected internal static readonly OutlineResolverTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OutlineSetTreeNodeEditor
    {
        /// <summary>
        /// Protected internal field that holds null.
        /// </summary>
        protected internal static readonly OutlineSetTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OutlineSiteTreeNodeEditor
    {
        /// <summary>
        /// Internal field with the default null.
        /// </summary>
        internal static readonly OutlineSiteTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OutlineStackTreeNodeEditor
    {
        /// <summary>
        /// Static, readonly and never set.
        /// </summary>
        internal static readonly OutlineStackTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OutlineStreamTreeNodeEditor
    {
        /// <summary>
        /// Effectively internal. Its value is null.
        /// </summary>
        protected internal static readonly OutlineStreamTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OutlineTableTreeNodeEditor
    {
        /// <summary>
        /// Internal self-typed field that holds null.
        /// </summary>
        internal static readonly OutlineTableTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class OutlineTreeNodeEditor
    {
        /// <summary>
        /// Has the same single-field shape as the rest of the region.
        /// </summary>
        protected internal static readonly OutlineTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OutlineTreeTreeNodeEditor
    {
        /// <summary>
        /// Internal static readonly field with a null value.
        /// </summary>
        internal static readonly OutlineTreeTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class OutlineTypeTreeNodeEditor
    {
        /// <summary>
        /// Ends the Outline region. Internal field, null.
        /// </summary>
        internal static readonly OutlineTypeTreeNodeEditor versionList; 
    }
    
    #endregion
    
    #region PACKAGEEDITOR TREENODE

    //----------------------------------------
    internal sealed class PackageAttributeTreeNodeEditor
    {
        /// <summary>
        /// Opens the Package region. Internal static readonly self-typed field that holds null.
        /// </summary>
        internal static readonly PackageAttributeTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PackageCollectionTreeNodeEditor
    {
        /// <summary>
        /// Effectively internal because the class is sealed. Its value is null.
        /// </summary>
        protected internal static readonly PackageCollectionTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PackageConverterTreeNodeEditor
    {
        /// <summary>
        /// Internal field, never assigned.
        /// </summary>
        internal static readonly PackageConverterTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PackageDesignerTreeNodeEditor
    {
        /// <summary>
        /// First of two slots on this class, declared protected internal, and null.
        /// </summary>
        protected internal static readonly PackageDesignerTreeNodeEditor versionList; 
        /// <summary>
        /// Independent internal slot, also null. Setting either would need an initializer here or a
        /// static constructor of PackageDesignerTreeNodeEditor.
        /// </summary>
        internal static readonly PackageDesignerTreeNodeEditor previousOutput;
    }

    //----------------------------------------
    internal sealed class PackageHelperTreeNodeEditor
    {
        /// <summary>
        /// Protected internal with a null value.
        /// </summary>
        protected internal static readonly PackageHelperTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PackageInfoTreeNodeEditor
    {
        /// <summary>
        /// Static readonly slot that holds null.
        /// </summary>
        protected internal static readonly PackageInfoTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class PackageInvokerTreeNodeEditor
    {
        /// <summary>
        /// A member call through it throws NullReferenceException.
        /// </summary>
        protected internal static readonly PackageInvokerTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PackageLayoutTreeNodeEditor
    {
        /// <summary>
        /// Effectively internal. Its value is null.
        /// </summary>
        protected internal static readonly PackageLayoutTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PackageListTreeNodeEditor
    {
        /// <summary>
        /// Internal field with no initializer.
        /// </summary>
        internal static readonly PackageListTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PackageLoaderTreeNodeEditor
    {
        /// <summary>
        /// Has the same single-field pattern as its neighbours.
        /// </summary>
        protected internal static readonly PackageLoaderTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class PackageManagerTreeNodeEditor
    {
        /// <summary>
        /// Internal static readonly field that holds null.
        /// </summary>
        internal static readonly PackageManagerTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PackageOptionsTreeNodeEditor
    {
        /// <summary>
        /// Read through the type name. Its value is null.
        /// </summary>
        internal static readonly PackageOptionsTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PackageQueueTreeNodeEditor
    {
        /// <summary>
        /// Internal, readonly and unassigned.
        /// </summary>
        internal static readonly PackageQueueTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PackageResolverTreeNodeEditor
    {
        /// <summary>
        /// Holds the default null.
        /// </summary>
        internal static readonly PackageResolverTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class PackageServiceTreeNodeEditor
    {
        /// <summary>
        /// Protected internal in a sealed class, so it is reachable assembly-wide. It holds null.
        /// </summary>
        protected internal static readonly PackageServiceTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PackageStackTreeNodeEditor
    {
        /// <summary>
        /// Internal self-typed slot with a null value.
        /// </summary>
        internal static readonly PackageStackTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PackageStreamTreeNodeEditor
    {
        /// <summary>
        /// Effectively internal. Its value is null.
        /// </summary>
        protected internal static readonly PackageStreamTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PackageTableTreeNodeEditor
    {
        /// <summary>
        /// Static, readonly and never set.
        /// </summary>
        protected internal static readonly PackageTableTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class PackageTreeNodeEditor
    {
        /// <summary>
        /// Protected internal field that holds null.
        /// </summary>
        protected internal static readonly PackageTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PackageTreeTreeNodeEditor
    {
        /// <summary>
        /// Internal static readonly field with a null value.
        /// </summary>
        internal static readonly PackageTreeTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PackageTypeTreeNodeEditor
    {
        /// <summary>
        /// Ends the Package region. Null, like the rest.
        /// </summary>
        protected internal static readonly PackageTypeTreeNodeEditor versionList; 
    }
    #endregion
    
    #region PAGEEDITOR TREENODE
    
    //----------------------------------------
    internal sealed class PageAttributeTreeNodeEditor
    {
        /// <summary>
        /// Opens the Page region, the last one. Protected internal field that works as internal,
        /// and null.
        /// </summary>
        protected internal static readonly PageAttributeTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PageContextTreeNodeEditor
    {
        /// <summary>
        /// Unassigned static readonly slot.
        /// </summary>
        protected internal static readonly PageContextTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PageConverterTreeNodeEditor
    {
        /// <summary>
        /// Internal field with a null value.
        /// </summary>
        internal static readonly PageConverterTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PageDesignerTreeNodeEditor
    {
        /// <summary>
        /// Internal self-typed static field, never set.
        /// </summary>
        internal static readonly PageDesignerTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PageEditorTreeNodeEditor
    {
        /// <summary>
        /// Read through the type name. It holds null.
        /// </summary>
        internal static readonly PageEditorTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PageHelperTreeNodeEditor
    {
        /// <summary>
        /// Has the same shape as its neighbours.
        /// </summary>
        internal static readonly PageHelperTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PageLoaderTreeNodeEditor
    {
        /// <summary>
        /// A member call through it throws NullReferenceException.
        /// </summary>
        internal static readonly PageLoaderTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class PageManagerTreeNodeEditor
    {
        /// <summary>
        /// Internal static readonly field that holds null.
        /// </summary>
        internal static readonly PageManagerTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PageOptionsTreeNodeEditor
    {
        /// <summary>
        /// No initializer and no static constructor, so it is null.
        /// </summary>
        internal static readonly PageOptionsTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PageScopeTreeNodeEditor
    {
        /// <summary>
        /// Internal field with the default null.
        /// </summary>
        internal static readonly PageScopeTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PageServiceTreeNodeEditor
    {
        /// <summary>
        /// Static slot typed as its own class. Its value is null.
        /// </summary>
        internal static readonly PageServiceTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PageSetTreeNodeEditor
    {
        /// <summary>
        /// Internal, readonly and unassigned.
        /// </summary>
        internal static readonly PageSetTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PageSiteTreeNodeEditor
    {
        /// <summary>
        /// Effectively internal because the class is sealed. Its value is null.
        /// </summary>
        protected internal static readonly PageSiteTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PageStreamTreeNodeEditor
    {
        /// <summary>
        /// Internal static readonly field with a null value.
        /// </summary>
        internal static readonly PageStreamTreeNodeEditor versionList; 
    }

    //----------------------------------------
    internal sealed class PageTableTreeNodeEditor
    {
        /// <summary>
        /// Has the same single-field pattern as the rest of the region.
        /// </summary>
        internal static readonly PageTableTreeNodeEditor versionList; 
    }
    
    //----------------------------------------
    internal sealed class PageTreeNodeEditor
    {
        /// <summary>
        /// Last field in the file. It is protected internal, reachable assembly-wide, and holds
        /// null because nothing assigns it.
        /// </summary>
        protected internal static readonly PageTreeNodeEditor versionList; 
    }
    #endregion
}

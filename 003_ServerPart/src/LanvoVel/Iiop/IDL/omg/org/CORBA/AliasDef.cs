/*
 * Maps the CORBA interface repository's AliasDef, which extends TypedefDef with one read-write
 * attribute holding the aliased type as an IDLType reference.
 */
namespace omg.org.CORBA {
  
  
  /// <summary>Mapping for IDL type <code>
  /// IDL:omg.org/CORBA/AliasDef:1.0</code>. </summary>
  [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:omg.org/CORBA/AliasDef:1.0")]
  [Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
  public interface AliasDef : Ch.Elca.Iiop.Idl.IIdlEntity, omg.org.CORBA.TypedefDef {
    
    [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("original_type_def")]
    omg.org.CORBA.IDLType original_type_def {
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_original_type_def")]
      get;
      [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_original_type_def")]
      set;
    }
  }
}

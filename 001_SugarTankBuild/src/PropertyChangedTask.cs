using System;
using System.Linq;
using System.IO;

using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;

using Mono.Cecil;
using Mono.Cecil.Cil;

using GalaSoft.MvvmLight;

namespace SugarTank.Build
{
  public class PropertyChangedTask : Task
  {
      /// <summary>
      /// MSBuild fails the task before Execute runs if this is not set.
      /// </summary>
      [Required]
      public string AssemblyPath { get; set; }

      public override bool Execute()
      {
          // The task reports success without checking anything; a read or write failure surfaces
          // as an exception from Mono.Cecil instead.
          InjectMsil();
          return true;
      }

      private void InjectMsil()
      {
          // The module is read from and written back to the same path, so the rewrite happens in
          // place.
          var module = ModuleDefinition.ReadModule(AssemblyPath);

          // find all types in the module
          foreach (var type in module.Types)
          {
              // find all properties of the type
              foreach (var property in type.Properties)
              {
                  // find CustomAttributes called Propertychanged
                  foreach (var attribute in property.CustomAttributes)
                  {
                      // Matches on a substring of the attribute type's own name, not its namespace;
                      // a property without a setter is left alone, and one carrying two such
                      // attributes is rewritten once.
                      if (property.SetMethod != null && attribute.Constructor.DeclaringType.Name.Contains("PropertyChanged"))
                      {
                          // build our new opcodes
                          var setIL = property.SetMethod.Body.GetILProcessor();
                          //OpCodes.Ldarg_0 = create a opCode load method parameters "this" reference of class so we can access the propertychanged method (same as arg#1)
                          Mono.Cecil.Cil.Instruction ldArg0 = setIL.Create(OpCodes.Ldarg_0);

                          //Get the RaisePropertyChanged method
                          System.Reflection.MethodInfo raisePropertyChangedMethod = typeof(ViewModelBase).GetMethod("RaisePropertyChanged", System.Reflection.BindingFlags.Instance |
                                                              System.Reflection.BindingFlags.Public |
                                                              System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(string) }, null);

                          //get reference of method
                          Mono.Cecil.MethodReference raisePropertyChangedReference = module.Import(raisePropertyChangedMethod);

                          // The name is fixed at build time from the property itself, so a
                          // property "Total" always raises "Total".
                          Mono.Cecil.Cil.Instruction ldstr = setIL.Create(OpCodes.Ldstr, property.Name);

                          //OpCodes.Callvirt = call a virtual method (a class member like dosomething())
                          Mono.Cecil.Cil.Instruction opCallVirt = setIL.Create(OpCodes.Callvirt, raisePropertyChangedReference);

                          //inject a nop at the start of the "set method"
                          setIL.InsertBefore(property.SetMethod.Body.Instructions.First(), setIL.Create(OpCodes.Nop));

                          //inject the instructions at the end of the "set method"; note "Ret" is always the last line
                          setIL.InsertBefore(property.SetMethod.Body.Instructions.Last(), ldArg0);
                          // Order on the stack must be this, then the name, then the call:
                          // RaisePropertyChanged(string) pops the string argument above the
                          // instance it is invoked on.
                          setIL.InsertAfter(ldArg0, ldstr);
                          setIL.InsertAfter(ldstr, opCallVirt);
                          setIL.InsertAfter(opCallVirt, setIL.Create(OpCodes.Nop));
                          break;
                      }
                  }

                  // save the modified module
                  module.Write(AssemblyPath);
              }
          }
      }
  }
}

/*
 * Base for wrappers around a core entity. Derived constructors must set BaseObject, since BaseId
 * and GetBaseObjectId both read its Id.
 */
using System;
using InterLayer.Core;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.Common
{
   public abstract class StructureBaseCommon<T> where T : BaseCoreEntity
   {
      public Int32 BaseId => BaseObject.Id;

      public T BaseObject
      {
         get;
         protected set;
      }

      public Int32 GetBaseObjectId()
      {
         return BaseObject.Id;
      }

      protected StructureBaseCommon()
      {
      }
   }
}

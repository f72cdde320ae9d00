/*
 * A binding list of item definitions that puts each added item one indent level deeper than its
 * parent. The parent is found by ParentId among the items already in the list; an item with no
 * such parent keeps its indent.
 */
using System.ComponentModel;
using System.Linq;

namespace Manager.Database.DataSets
{
    public class CustomInspectionDefinitionCollection : BindingList<CustomInspectionItemDefinition>
    {
        #region  Methods
        internal void AddnewCutomsInspection(CustomInspectionItemDefinition customInspectionItemDefinition)
        {
            CustomInspectionItemDefinition parentItem = this.FirstOrDefault(x => x.Id == customInspectionItemDefinition.ParentId);
            if (parentItem != null)
            {
                customInspectionItemDefinition.LevelIndent = parentItem.LevelIndent + 1;
            }
            Add(customInspectionItemDefinition);


        }
        #endregion
    }
}

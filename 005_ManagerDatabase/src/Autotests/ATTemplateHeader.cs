/*
 * Header subclass that adds nothing; its constructor only calls the base one.
 */
using Manager.Database.GUIDataHelper;

namespace Manager.Database.Autotests
{
    public class ATTemplateHeader : Header
    {
        public ATTemplateHeader() : base()
        {
        }
    }
}

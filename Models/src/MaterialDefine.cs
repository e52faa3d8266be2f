/*
 * A material definition type tied to MaterialDefines.json by its attribute, with an Icon that
 * starts empty.
 */
using Common;

namespace Models
{
    [Define("MaterialDefines.json")]
    public class MaterialDefine : Define
    {
        public string Icon
        {
            get; set;
        }
        public MaterialDefine()
        {
            Icon = string.Empty;
        }
    }
}

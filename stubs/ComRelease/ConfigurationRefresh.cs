// Stand-in for the .NET Framework behaviour of ConfigurationManager.RefreshSection under Mono. Mono's
// client configuration system keeps the configuration it read first and ignores RefreshSection, so
// settings that the program saves (LotusNotesPath, Configure, Folder Mapping) would not be read back
// until a restart. Install() wraps it so that a refresh reads the saved file again.
using System.Configuration;
using System.Configuration.Internal;
using System.Reflection;

namespace PrinoVex.MailMigration
{
    public static class ConfigurationRefresh
    {
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static void Install()
        {
            FieldInfo objSystemField = typeof(ConfigurationManager).GetField("configSystem", Hidden);
            ConfigurationManager.GetSection("appSettings");
            object objSystem = objSystemField == null ? null : objSystemField.GetValue(null);
            FieldInfo objCacheField = objSystem == null ? null : objSystem.GetType().GetField("cfg", Hidden);
            if (objCacheField != null)
                objSystemField.SetValue(null, new RefreshingSystem((IInternalConfigSystem)objSystem, objCacheField));
        }

        class RefreshingSystem : IInternalConfigSystem
        {
            readonly IInternalConfigSystem m_objInner;
            readonly FieldInfo m_objCacheField;

            public RefreshingSystem(IInternalConfigSystem p_objInner, FieldInfo p_objCacheField)
            {
                m_objInner = p_objInner;
                m_objCacheField = p_objCacheField;
            }

            public object GetSection(string p_strKey) { return m_objInner.GetSection(p_strKey); }
            public void RefreshConfig(string p_strSection) { m_objCacheField.SetValue(m_objInner, null); }
            public bool SupportsUserConfig { get { return m_objInner.SupportsUserConfig; } }
        }
    }
}

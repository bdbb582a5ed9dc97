using System.ComponentModel;
using System.Configuration;

namespace MidaDor.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// Mono saves a setting that was never changed as an empty value, which the next start then
        /// reads back; every setting is marked changed so that its real value is saved.
        /// </summary>
        protected override void OnSettingsSaving(object sender, CancelEventArgs e)
        {
            foreach (SettingsProperty property in Properties)
            {
                this[property.Name] = this[property.Name];
            }
            base.OnSettingsSaving(sender, e);
        }

        /// <summary>
        /// Mono's Reset keeps the saved values, so every setting is set back to its default here
        /// and saved.
        /// </summary>
        public new void Reset()
        {
            foreach (SettingsProperty property in Properties)
            {
                this[property.Name] = new SettingsPropertyValue(property).PropertyValue;
            }
            Save();
        }
    }
}

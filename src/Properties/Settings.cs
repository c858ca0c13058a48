/*
 * Keeps the program's per-user values (account, tracking, batch size, startup behaviour and
 * licence limits) as user-scoped application settings that last between runs. Every property reads
 * and writes the base class's indexer under its own name through nameof. Renaming a property
 * therefore also renames its stored key, and any value saved under the old name is no longer read.
 * When nothing has been saved, the base class converts the DefaultSettingValue string to the
 * property's type. All code shares the one instance from Default, and nothing is written out until
 * Save runs.
 */
using System;
using System.Configuration;

namespace SuperEmailSender.Properties
{
    /// <summary>
    /// User settings, saved with Save(). The licence values (l_*, UserID) start at their most
    /// restrictive value; only LoadSettingsByLicense sets them.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the new instance so that reads and writes of its values from several
        /// threads are serialized. The property has only a getter, so every caller sees this same
        /// wrapper, and a value set anywhere is the one Save writes.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        // Mono's Save() writes a DateTime setting that was only read as empty (read back as
        // DateTime.MinValue); assigned, it is written as read.
        public override void Save() { unSubscribes_LastSync = unSubscribes_LastSync; base.Save(); }

        /// <summary>
        /// With an empty-string default, a value that was never set reads as an empty string rather
        /// than null. Callers can therefore test its length without a null check.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string UserEmail { get => (string)this[nameof(UserEmail)]; set => this[nameof(UserEmail)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string UserKey { get => (string)this[nameof(UserKey)]; set => this[nameof(UserKey)] = value; }

        /// <summary>
        /// Each getter unboxes the stored object with a direct cast. This holds because the base
        /// class converts default and saved strings to the property's own type. A value of another
        /// type placed through the indexer would make the cast throw.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int UserID { get => (int)this[nameof(UserID)]; set => this[nameof(UserID)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string TrackingDomain { get => (string)this[nameof(TrackingDomain)]; set => this[nameof(TrackingDomain)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool TrackingDomainHTTPS { get => (bool)this[nameof(TrackingDomainHTTPS)]; set => this[nameof(TrackingDomainHTTPS)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool enableOpenTracking { get => (bool)this[nameof(enableOpenTracking)]; set => this[nameof(enableOpenTracking)] = value; }

        /// <summary>
        /// Unlike the licence integers below, which start at 0, this count starts at 1.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1")]
        public int EmailsPerBatch { get => (int)this[nameof(EmailsPerBatch)]; set => this[nameof(EmailsPerBatch)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LoadContactsAutomatically { get => (bool)this[nameof(LoadContactsAutomatically)]; set => this[nameof(LoadContactsAutomatically)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LoadContactsAutomaticallyAfterModify { get => (bool)this[nameof(LoadContactsAutomaticallyAfterModify)]; set => this[nameof(LoadContactsAutomaticallyAfterModify)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool MinimizeToTray { get => (bool)this[nameof(MinimizeToTray)]; set => this[nameof(MinimizeToTray)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool unSubscribes_OnStartup { get => (bool)this[nameof(unSubscribes_OnStartup)]; set => this[nameof(unSubscribes_OnStartup)] = value; }

        /// <summary>
        /// This is the only DateTime among these settings, which is why the Save override reassigns
        /// this property alone.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime unSubscribes_LastSync { get => (DateTime)this[nameof(unSubscribes_LastSync)]; set => this[nameof(unSubscribes_LastSync)] = value; }

        /// <summary>
        /// The licence integers all start at 0 and the licence flags below at False. Before any
        /// licence values are set, every count limit here is zero and every feature flag is off.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int l_concurrentcampaigns { get => (int)this[nameof(l_concurrentcampaigns)]; set => this[nameof(l_concurrentcampaigns)] = value; }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int l_maxcampaigns { get => (int)this[nameof(l_maxcampaigns)]; set => this[nameof(l_maxcampaigns)] = value; }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int l_maxMultiThreads { get => (int)this[nameof(l_maxMultiThreads)]; set => this[nameof(l_maxMultiThreads)] = value; }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int l_listLimit { get => (int)this[nameof(l_listLimit)]; set => this[nameof(l_listLimit)] = value; }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int l_contactslimit { get => (int)this[nameof(l_contactslimit)]; set => this[nameof(l_contactslimit)] = value; }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int l_smtpCount { get => (int)this[nameof(l_smtpCount)]; set => this[nameof(l_smtpCount)] = value; }

        /// <summary>
        /// Like every setting here, a value assigned in code lives only in memory until Save is
        /// called on Default.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool l_isPremium { get => (bool)this[nameof(l_isPremium)]; set => this[nameof(l_isPremium)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool l_listActions { get => (bool)this[nameof(l_listActions)]; set => this[nameof(l_listActions)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool l_createListUnSent { get => (bool)this[nameof(l_createListUnSent)]; set => this[nameof(l_createListUnSent)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool l_smtpRotation { get => (bool)this[nameof(l_smtpRotation)]; set => this[nameof(l_smtpRotation)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool l_postalApi { get => (bool)this[nameof(l_postalApi)]; set => this[nameof(l_postalApi)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool l_googleApi { get => (bool)this[nameof(l_googleApi)]; set => this[nameof(l_googleApi)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool l_smtpservice { get => (bool)this[nameof(l_smtpservice)]; set => this[nameof(l_smtpservice)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool l_templateRotation { get => (bool)this[nameof(l_templateRotation)]; set => this[nameof(l_templateRotation)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool l_supressionlist { get => (bool)this[nameof(l_supressionlist)]; set => this[nameof(l_supressionlist)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool l_randomPause { get => (bool)this[nameof(l_randomPause)]; set => this[nameof(l_randomPause)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool l_customheaders { get => (bool)this[nameof(l_customheaders)]; set => this[nameof(l_customheaders)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool l_unsubsribefeature { get => (bool)this[nameof(l_unsubsribefeature)]; set => this[nameof(l_unsubsribefeature)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool l_opentracking { get => (bool)this[nameof(l_opentracking)]; set => this[nameof(l_opentracking)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool l_clickTracking { get => (bool)this[nameof(l_clickTracking)]; set => this[nameof(l_clickTracking)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool l_optin { get => (bool)this[nameof(l_optin)]; set => this[nameof(l_optin)] = value; }
    }
}

/*
 * Maps each piece of user-facing text to a translation key and returns the translated text by
 * calling i18n.Translate whenever a property is read. The class keeps no state of its own. Every
 * getter is a single call with a fixed literal key, so the translation tables must hold the key
 * string as written, not the property name. Properties are grouped by screen or feature, many of
 * them as title and message pairs for alerts. Some keys carry composite-format placeholders that
 * callers fill in. WS.ShowErrorPopup reads the connection error title and message, together with
 * OK, when it raises its alert.
 */
using Tortezo.Mobile;

namespace DrareTra.Mobile
{
	/// <summary>
	/// Class containing all Strings of application
	/// https://developer.xamarin.com/guides/xamarin-forms/advanced/localization/
	/// </summary>
	public static class Strings
	{
		// Global
		public static string DATE_FORMAT { get { return i18n.Translate("date_format"); } }
		/// <summary>
		/// Each property calls i18n.Translate on every read and never caches, so a change of
		/// language shows up the next time a string is read. Code that keeps the returned text in a
		/// field keeps the old language.
		/// </summary>
		public static string OK { get { return i18n.Translate("ok"); } }
		/// <summary>
		/// RETRY and CANCEL read their keys on each access like the rest, so a dialog built after a
		/// language switch gets the new wording.
		/// </summary>
		public static string RETRY { get { return i18n.Translate("retry"); } }
		public static string CANCEL { get { return i18n.Translate("cancel"); } }
		public static string EDIT { get { return i18n.Translate("edit"); } }
		public static string DELETE { get { return i18n.Translate("delete"); } }
		public static string LOGOUT { get { return i18n.Translate("logout"); } }
		/// <summary>
		/// The key is the French word "valider", lower-cased like the property, so the tables need
		/// an entry under that exact spelling.
		/// </summary>
		public static string VALIDER { get { return i18n.Translate("valider"); } }
        /// <summary>
        /// PAUSE and RESUME are short action labels; the longer pause dialog text further down uses
        /// separate sortie_pause and sortie_ask_pause keys.
        /// </summary>
        public static string PAUSE { get { return i18n.Translate("pause"); } }
        public static string RESUME { get { return i18n.Translate("resume"); } }


        /// <summary>
        /// The key here is "+" and not a snake_case name, so the translation tables need an entry
        /// under that exact key. Renaming the property has no effect on the key.
        /// </summary>
        public static string PLUS { get { return i18n.Translate("+"); } }

        // Permission
        public static string PERMISSIONS_CAMERA_TITLE  { get { return i18n.Translate("permissions_camera_title"); } }
		/// <summary>
		/// Forms a title and message pair with the camera title above; a caller showing the
		/// permission prompt reads both, so both keys need translations.
		/// </summary>
		public static string PERMISSIONS_CAMERA_MESSAGE { get { return i18n.Translate("permissions_camera_message"); } }
        /// <summary>
        /// These shared location keys differ from the iOS pair below only by the "_ios" suffix, so
        /// keep the two sets distinct in the tables.
        /// </summary>
        public static string PERMISSIONS_LOCATION_TITLE { get { return i18n.Translate("permissions_location_title"); } }
        public static string PERMISSIONS_LOCATION_MESSAGE { get { return i18n.Translate("permissions_location_message"); } }
        /// <summary>
        /// The iOS title and message have their own keys, separate from the shared location keys
        /// above. The caller chooses which pair to read, so both pairs must stay in the tables.
        /// </summary>
        public static string PERMISSIONS_LOCATION_TITLE_IOS { get { return i18n.Translate("permissions_location_title_ios"); } }
        /// <summary>
        /// Completes the iOS title and message pair; the key mirrors the property name in lower
        /// case with the same "_ios" suffix.
        /// </summary>
        public static string PERMISSIONS_LOCATION_MESSAGE_IOS { get { return i18n.Translate("permissions_location_message_ios"); } }

        // Connection
        public static string CONNECTION_ERROR_TITLE  { get { return i18n.Translate("connection_error_title"); } }
		/// <summary>
		/// WS.ShowErrorPopup reads this message and the title above inside its main-thread
		/// callback, so the text reflects the language active when the alert is shown, not when it
		/// was queued.
		/// </summary>
		public static string CONNECTION_ERROR_MESSAGE { get { return i18n.Translate("connection_error_message"); } }

		// pression et degonflage
		public static string PRESSION_RECOMMANDEE_FORMAT { get { return i18n.Translate("pression_recommandee_format"); } }
		/// <summary>
		/// Unlike the keys further down that end in "{0}", neither pression key carries a
		/// placeholder marker, so the key alone does not show what arguments the translated text
		/// expects.
		/// </summary>
		public static string PRESSION_CAPTEUR_FORMAT { get { return i18n.Translate("pression_capteur_format"); } }
		/// <summary>
		/// The keys for the language names are the names themselves ("français", "english"), so the
		/// translation tables must hold entries spelled exactly like that, accent included.
		/// </summary>
		public static string I18N_LANGUE_FR { get { return i18n.Translate("français"); } }
		/// <summary>
		/// The English language name is keyed by the lower-case word "english", while the French
		/// one above is keyed by "français" with its cedilla; keep both spellings as written.
		/// </summary>
		public static string I18N_LANGUE_EN { get { return i18n.Translate("english"); } }

        // Turn on
        public static string BLE_TURN_ON_TITLE { get { return i18n.Translate("ble_turn_on_title"); } }
        /// <summary>
        /// The title, message and button label of the Bluetooth prompt are three separate keys, so
        /// each one needs its own translation.
        /// </summary>
        public static string BLE_TURN_ON_MESSAGE{ get { return i18n.Translate("ble_turn_on_message"); } }
        /// <summary>
        /// The bare "ble_turn_on" key is distinct from the title and message keys and, by its name,
        /// labels the action rather than the explanation.
        /// </summary>
        public static string BLE_TURN_ON { get { return i18n.Translate("ble_turn_on"); } }

        // Forget Password
        public static string FORGET_PASSWORD_NO_EMAIL_TITLE { get { return i18n.Translate("forget_password_no_email_title"); } }
        /// <summary>
        /// The forget-password texts come as three title and message pairs for the no-email,
        /// success and error outcomes; a caller picks one pair per outcome.
        /// </summary>
        public static string FORGET_PASSWORD_NO_EMAIL_MESSAGE { get { return i18n.Translate("forget_password_no_email_message"); } }
        public static string FORGET_PASSWORD_OK_TITLE { get { return i18n.Translate("forget_password_ok_title"); } }
        public static string FORGET_PASSWORD_OK_MESSAGE { get { return i18n.Translate("forget_password_ok_message"); } }
        /// <summary>
        /// The error pair is separate from the no-email pair, so an empty email field and a failed
        /// request can show different wording.
        /// </summary>
        public static string FORGET_PASSWORD_ERROR_TITLE { get { return i18n.Translate("forget_password_error_title"); } }
        public static string FORGET_PASSWORD_ERROR_MESSAGE { get { return i18n.Translate("forget_password_error_message"); } }


        // Couplage
        public static string COUPLAGE_IDLE { get { return i18n.Translate("couplage_idle"); } }
        public static string COUPLAGE_SCANNING { get { return i18n.Translate("couplage_scanning"); } }
        public static string COUPLAGE_SCANNED { get { return i18n.Translate("couplage_scanned"); } }
        public static string COUPLAGE_COUPLING { get { return i18n.Translate("couplage_coupling"); } }
        public static string COUPLAGE_COUPLED { get { return i18n.Translate("couplage_coupled"); } }
        /// <summary>
        /// The failure state has its own key, so a failed pairing can show a message apart from the
        /// idle or scanning ones.
        /// </summary>
        public static string COUPLAGE_COUPLING_FAILED { get { return i18n.Translate("couplage_coupling_failed"); } }

        // Update Account
        public static string UPDATE_ACCOUNT { get { return i18n.Translate("update_account"); } }
        /// <summary>
        /// UPDATE_ACCOUNT and UPDATE_ACCOUNT_TITLE read two different keys, "update_account" and
        /// "update_account_title", so the action label and the page title can differ.
        /// </summary>
        public static string UPDATE_ACCOUNT_TITLE { get { return i18n.Translate("update_account_title"); } }
        public static string UPDATE_ACCOUNT_SUCCESS_TITLE { get { return i18n.Translate("update_account_success_title"); } }
        public static string UPDATE_ACCOUNT_SUCCESS_MESSAGE { get { return i18n.Translate("update_account_success_message"); } }
        public static string UPDATE_ACCOUNT_ERROR_MESSAGE { get { return i18n.Translate("update_account_error_message"); } }
        /// <summary>
        /// The password-confirmation and empty-fields texts are separate keys, one for each
        /// validation case the form reports.
        /// </summary>
        public static string UPDATE_ACCOUNT_PASSWORD_CONFIRMATION { get { return i18n.Translate("update_account_password_confirmation"); } }
        public static string UPDATE_ACCOUNT_EMPTY_FIELDS { get { return i18n.Translate("update_account_empty_fields"); } }


        // Register
        public static string REGISTER { get { return i18n.Translate("register"); } }
        public static string REGISTER_TITLE { get { return i18n.Translate("register_title"); } }
        public static string REGISTER_SUCCESS_TITLE { get { return i18n.Translate("register_success_title"); } }
        public static string REGISTER_SUCCESS_MESSAGE { get { return i18n.Translate("register_success_message"); } }
        public static string REGISTER_ERROR_MESSAGE { get { return i18n.Translate("register_error_message"); } }
        /// <summary>
        /// This key is separate from the general register error message, so a duplicate email can
        /// be reported with its own wording.
        /// </summary>
        public static string REGISTER_ERROR_EMAIL_ALREADY_EXISTS_MESSAGE { get { return i18n.Translate("register_error_email_already_exists_message"); } }
        /// <summary>
        /// The key keeps the French abbreviation "cgu" as written in the property name.
        /// </summary>
        public static string REGISTER_ACCEPT_CGU { get { return i18n.Translate("register_accept_cgu"); } }
        public static string REGISTER_PASSWORD_CONFIRMATION { get { return i18n.Translate("register_password_confirmation"); } }
        public static string REGISTER_EMPTY_FIELDS { get { return i18n.Translate("register_empty_fields"); } }
        /// <summary>
        /// The weight info title and message form a pair read together for an explanatory popup on
        /// the register screen.
        /// </summary>
        public static string REGISTER_WEIGHT_INFO_TITLE { get { return i18n.Translate("register_weight_info_title"); } }
        public static string REGISTER_WEIGHT_INFO_MESSAGE { get { return i18n.Translate("register_weight_info_message"); } }

        // Login
        public static string LOGIN { get { return i18n.Translate("login"); } }
        /// <summary>
        /// The login error title and message form a pair; the empty login-or-password text is a
        /// third key for the validation case.
        /// </summary>
        public static string LOGIN_ERROR_TITLE { get { return i18n.Translate("login_error_title"); } }
        public static string LOGIN_ERROR_MESSAGE { get { return i18n.Translate("login_error_message"); } }
        public static string LOGIN_EMPTY_LOGIN_OR_PASSWORD { get { return i18n.Translate("login_empty_login_or_password"); } }

        // Create Velo
        public static string CREATE_VELO_TITLE { get { return i18n.Translate("create_velo_title"); } }
        /// <summary>
        /// These first selectors keep the "create_velo_" prefix in the key, so the prefix must
        /// appear in the table entries too.
        /// </summary>
        public static string CREATE_VELO_SELECT_TYPE { get { return i18n.Translate("create_velo_select_type"); } }
        public static string CREATE_VELO_SELECT_PRATIQUE { get { return i18n.Translate("create_velo_select_pratique"); } }
        /// <summary>
        /// Only the first three selectors carry the "create_velo_" prefix in their key. From sous
        /// pratique through technologie the key drops it, so anyone adding or renaming translations
        /// must use the key as written here and not the property name.
        /// </summary>
        public static string CREATE_VELO_SELECT_SOUS_PRATIQUE { get { return i18n.Translate("select_sous_pratique"); } }
        public static string CREATE_VELO_SELECT_PNEU { get { return i18n.Translate("select_pneu"); } }
        public static string CREATE_VELO_SELECT_DIMENSION { get { return i18n.Translate("select_dimension"); } }
        public static string CREATE_VELO_SELECT_SECTION { get { return i18n.Translate("select_section"); } }
        public static string CREATE_VELO_SELECT_TECHNOLOGIE { get { return i18n.Translate("select_technologie"); } }
        /// <summary>
        /// The error and success keys return to the "create_velo_" prefix, each as a title and
        /// message pair.
        /// </summary>
        public static string CREATE_VELO_ERROR_TITLE { get { return i18n.Translate("create_velo_error_title"); } }
        public static string CREATE_VELO_ERROR_MESSAGE { get { return i18n.Translate("create_velo_error_message"); } }
        public static string CREATE_VELO_SUCCESS_TITLE { get { return i18n.Translate("create_velo_success_title"); } }
        public static string CREATE_VELO_SUCCESS_MESSAGE { get { return i18n.Translate("create_velo_success_message"); } }
        /// <summary>
        /// The key keeps the French words "autre_marque" as the property spells them.
        /// </summary>
        public static string CREATE_VELO_AUTRE_MARQUE { get { return i18n.Translate("create_velo_autre_marque"); } }
        /// <summary>
        /// Front and rear sensors each have an add key and a modify key, four in all; the "avant"
        /// and "arriere" suffixes in the keys tell them apart.
        /// </summary>
        public static string CREATE_VELO_ADD_CAPTEUR_AVANT { get { return i18n.Translate("create_velo_add_capteur_avant"); } }
        public static string CREATE_VELO_MODIFY_CAPTEUR_AVANT { get { return i18n.Translate("create_velo_modify_capteur_avant"); } }
        public static string CREATE_VELO_ADD_CAPTEUR_ARRIERE { get { return i18n.Translate("create_velo_add_capteur_arriere"); } }
        public static string CREATE_VELO_MODIFY_CAPTEUR_ARRIERE { get { return i18n.Translate("create_velo_modify_capteur_arriere"); } }

        // Edit Velo
        public static string CAPTEUR_NOT_SET { get { return i18n.Translate("capteur_not_set"); } }
        /// <summary>
        /// The capteur state keys form a set separate from the couplage keys, so a word such as
        /// idle or scanning needs a translation under both prefixes.
        /// </summary>
        public static string CAPTEUR_IDLE { get { return i18n.Translate("capteur_idle"); } }
        public static string CAPTEUR_SCANNING { get { return i18n.Translate("capteur_scanning"); } }
        public static string CAPTEUR_CONNECTING { get { return i18n.Translate("capteur_connecting"); } }
        public static string CAPTEUR_CONNECTED { get { return i18n.Translate("capteur_connected"); } }
        /// <summary>
        /// Disconnected and connection failed use different keys, so a dropped link and a failed
        /// attempt can be worded apart.
        /// </summary>
        public static string CAPTEUR_DISCONNECTED { get { return i18n.Translate("capteur_disconnected"); } }
        public static string CAPTEUR_CONNECTION_FAILED { get { return i18n.Translate("capteur_connection_failed"); } }
        /// <summary>
        /// Detected and detection failed form their own pair next to the connection states.
        /// </summary>
        public static string CAPTEUR_DETECTED { get { return i18n.Translate("capteur_detected"); } }
        public static string CAPTEUR_DETECTION_FAILED { get { return i18n.Translate("capteur_detection_failed"); } }
        /// <summary>
        /// The key ends in "{0}", so the translated text is presumably a composite format string
        /// that the caller fills in with String.Format. Every translation must keep the "{0}"
        /// placeholder, or the serial number is never shown.
        /// </summary>
        public static string CAPTEUR_NUMERO_DE_SERIE { get { return i18n.Translate("capteur_numero_de_serie_{0}"); } }

        // Delete Velo
        public static string DELETE_VELO_TITLE { get { return i18n.Translate("delete_velo_title"); } }
        /// <summary>
        /// The delete confirmation title and message are read together; the error pair below is a
        /// separate set of keys for a failed deletion.
        /// </summary>
        public static string DELETE_VELO_MESSAGE { get { return i18n.Translate("delete_velo_message"); } }
        public static string DELETE_VELO_ERROR_TITLE { get { return i18n.Translate("delete_velo_error_title"); } }
        public static string DELETE_VELO_ERROR_MESSAGE { get { return i18n.Translate("delete_velo_error_message"); } }

        // Edit Velo
        public static string EDIT_VELO_TITLE { get { return i18n.Translate("edit_velo_title"); } }
        public static string EDIT_VELO_SUCCESS_TITLE { get { return i18n.Translate("edit_velo_success_title"); } }
        public static string EDIT_VELO_SUCCESS_MESSAGE { get { return i18n.Translate("edit_velo_success_message"); } }
        public static string EDIT_VELO_ERROR_TITLE { get { return i18n.Translate("edit_velo_error_title"); } }
        public static string EDIT_VELO_ERROR_MESSAGE { get { return i18n.Translate("edit_velo_error_message"); } }

        // Friend
        public static string NO_FRIEND { get { return i18n.Translate("no_friend"); } }
        /// <summary>
        /// The no-friend key and the no-result-search key are separate, so an empty friend list and
        /// an empty search can show different wording.
        /// </summary>
        public static string NO_RESULT_SEARCH_FRIEND { get { return i18n.Translate("no_result_search_friend"); } }
        /// <summary>
        /// Because the key carries "{0}", the translation has to keep that placeholder for the
        /// caller's String.Format to put the value into the text.
        /// </summary>
        public static string INVITE_FRIEND_WITH_MAIL { get { return i18n.Translate("invite_friend_with_mail_{0}"); } }
        /// <summary>
        /// This key carries a "{0}" placeholder as well, so each translation must keep it for the
        /// same reason.
        /// </summary>
        public static string SEARCH_FRIEND_EMPTY { get { return i18n.Translate("search_friend_empty_{0}"); } }
        /// <summary>
        /// No placeholder appears in this key, unlike the two friend keys above it, so the text
        /// carries no inserted value.
        /// </summary>
        public static string ALREADY_YOUR_FRIEND { get { return i18n.Translate("already_your_friend"); } }

        // Invite friend
        public static string INVITE_FRIEND_MESSAGE_BODY { get { return i18n.Translate("invite_friend_message_body"); } }
        /// <summary>
        /// The message body and subject are two separate keys for the invitation message; the send
        /// results follow as success and error pairs.
        /// </summary>
        public static string INVITE_FRIEND_MESSAGE_SUBJECT { get { return i18n.Translate("invite_friend_message_subject"); } }
        public static string INVITE_FRIEND_SEND_MAIL_SUCCESS_TITLE { get { return i18n.Translate("invite_friend_send_mail_success_title"); } }
        public static string INVITE_FRIEND_SEND_MAIL_SUCCESS_MESSAGE { get { return i18n.Translate("invite_friend_send_mail_success_message"); } }
        /// <summary>
        /// The send error title and message are read as a pair.
        /// </summary>
        public static string INVITE_FRIEND_SEND_MAIL_ERROR_TITLE { get { return i18n.Translate("invite_friend_send_mail_error_title"); } }
        public static string INVITE_FRIEND_SEND_MAIL_ERROR_MESSAGE { get { return i18n.Translate("invite_friend_send_mail_error_message"); } }

        // Weight
        public static string EMPTY_WEIGHT_TITLE { get { return i18n.Translate("empty_weight_title"); } }
        public static string EMPTY_WEIGHT_MESSAGE { get { return i18n.Translate("empty_weight_message"); } }

        // Velos
        public static string VELOS_NO_VELO { get { return i18n.Translate("no_velo"); } }

        // Sorties
        public static string SORTIES_NO_SORTIE { get { return i18n.Translate("no_sortie"); } }
        /// <summary>
        /// ADD reads the generic key "add", so the same label serves wherever it is used, not only
        /// in the sorties screens.
        /// </summary>
        public static string ADD { get { return i18n.Translate("add"); } }
        public static string CREATE_SORTIE_ERROR_TITLE { get { return i18n.Translate("create_sortie_error_title"); } }
        public static string CREATE_SORTIE_ERROR_MESSAGE { get { return i18n.Translate("create_sortie_error_message"); } }
        /// <summary>
        /// Creation and editing use separate success pairs, "create_sortie_success_*" and
        /// "edit_sortie_success_*".
        /// </summary>
        public static string CREATE_SORTIE_SUCCESS_TITLE { get { return i18n.Translate("create_sortie_success_title"); } }
        public static string CREATE_SORTIE_SUCCESS_MESSAGE { get { return i18n.Translate("create_sortie_success_message"); } }
        public static string EDIT_SORTIE_SUCCESS_TITLE { get { return i18n.Translate("edit_sortie_success_title"); } }
        public static string EDIT_SORTIE_SUCCESS_MESSAGE { get { return i18n.Translate("edit_sortie_success_message"); } }
        /// <summary>
        /// The key writes "a_venir" with an extra underscore that the property name lacks.
        /// </summary>
        public static string SORTIES_ONGLETS_AVENIR { get { return i18n.Translate("sorties_onglets_a_venir"); } }
        /// <summary>
        /// The three tab labels each have a matching empty-state key below ("sorties_no_*") that
        /// must stay in step.
        /// </summary>
        public static string SORTIES_ONGLETS_TERMINEES { get { return i18n.Translate("sorties_onglets_terminees"); } }
        public static string SORTIES_ONGLETS_INVITATIONS { get { return i18n.Translate("sorties_onglets_invitations"); } }
        /// <summary>
        /// The key writes "a_venir" with the underscore, the same way the upcoming tab key does,
        /// while the property name does not.
        /// </summary>
        public static string SORTIES_NO_AVENIR { get { return i18n.Translate("sorties_no_a_venir"); } }
        public static string SORTIES_NO_TERMINEES { get { return i18n.Translate("sorties_no_terminees"); } }
        public static string SORTIES_NO_INVITATIONS { get { return i18n.Translate("sorties_no_invitations"); } }
        public static string SORTIES_NEW_PARCOURS { get { return i18n.Translate("sorties_new_parcours"); } }
        /// <summary>
        /// Departure and arrival each have their own key in the singular "sortie_" prefix.
        /// </summary>
        public static string SORTIE_DEPART { get { return i18n.Translate("sortie_depart"); } }
        public static string SORTIE_ARRIVEE { get { return i18n.Translate("sortie_arrivee"); } }
        public static string SORTIE_LOAD_ERROR_TITLE { get { return i18n.Translate("sortie_load_error_title"); } }
        public static string SORTIE_LOAD_ERROR_MESSAGE { get { return i18n.Translate("sortie_load_error_message"); } }
        /// <summary>
        /// SORTIE_SELECT_VELO is a label key, separate from the popup title and message pair that
        /// follows.
        /// </summary>
        public static string SORTIE_SELECT_VELO { get { return i18n.Translate("sortie_select_velo"); } }
        public static string SORTIE_SELECT_VELO_POPUP_TITLE { get { return i18n.Translate("sortie_select_velo_popup_title"); } }
        public static string SORTIE_SELECT_VELO_POPUP_MESSAGE { get { return i18n.Translate("sortie_select_velo_popup_message"); } }
        /// <summary>
        /// The reply keys come as two title and message pairs, one for success and one for error.
        /// </summary>
        public static string SORTIE_REPONSE_OK_POPUP_TITLE { get { return i18n.Translate("sortie_reponse_ok_popup_title"); } }
        public static string SORTIE_REPONSE_OK_POPUP_MESSAGE { get { return i18n.Translate("sortie_reponse_ok_popup_message"); } }
        public static string SORTIE_REPONSE_ERROR_POPUP_TITLE { get { return i18n.Translate("sortie_reponse_error_popup_title"); } }
        public static string SORTIE_REPONSE_ERROR_POPUP_MESSAGE { get { return i18n.Translate("sortie_reponse_error_popup_message"); } }
        /// <summary>
        /// The no-velo and no-parcours-name keys are two alert pairs for creation checks that fail
        /// before a sortie is made.
        /// </summary>
        public static string CREATE_SORTIE_NO_VELO_TITLE { get { return i18n.Translate("create_sortie_no_velo_title"); } }
        public static string CREATE_SORTIE_NO_VELO_MESSAGE { get { return i18n.Translate("create_sortie_no_velo_message"); } }
        public static string CREATE_SORTIE_NO_PARCOURS_NAME_TITLE { get { return i18n.Translate("create_sortie_no_parcours_name_title"); } }
        public static string CREATE_SORTIE_NO_PARCOURS_NAME_MESSAGE { get { return i18n.Translate("create_sortie_no_parcours_name_message"); } }
        /// <summary>
        /// The finished alert title and message are read together.
        /// </summary>
        public static string SORTIE_TERMINEE_ALERT_TITLE { get { return i18n.Translate("sortie_terminee_alert_title"); } }
        public static string SORTIE_TERMINEE_ALERT_MESSAGE { get { return i18n.Translate("sortie_terminee_alert_message"); } }
        /// <summary>
        /// The key holds a space, a colon and a "{0}" placeholder, and must match the tables
        /// character for character, spacing included. The translation must keep "{0}" for
        /// formatting.
        /// </summary>
        public static string SORTIE_TYPE_TERRAIN { get { return i18n.Translate("sortie_type_terrain : {0}"); } }
        /// <summary>
        /// Like the terrain key, this key has spaces, a colon and "{0}", and the key text must
        /// match exactly.
        /// </summary>
        public static string SORTIE_METEO { get { return i18n.Translate("meteo : {0}"); } }
        /// <summary>
        /// The notation keys follow the same success and error pair layout as the other edit
        /// results.
        /// </summary>
        public static string SORTIE_EDIT_NOTATION_SUCCESS_TITLE { get { return i18n.Translate("sortie_edit_notation_success_title"); } }
        public static string SORTIE_EDIT_NOTATION_SUCCESS_MESSAGE { get { return i18n.Translate("sortie_edit_notation_success_message"); } }
        public static string SORTIE_EDIT_NOTATION_ERROR_TITLE { get { return i18n.Translate("sortie_edit_notation_error_title"); } }
        public static string SORTIE_EDIT_NOTATION_ERROR_MESSAGE { get { return i18n.Translate("sortie_edit_notation_error_message"); } }

        /// <summary>
        /// This pause pair is separate from the ask-pause pair below and from the bare PAUSE and
        /// RESUME labels near the top of the class.
        /// </summary>
        public static string SORTIE_PAUSE_TITLE { get { return i18n.Translate("sortie_pause_title"); } }
        public static string SORTIE_PAUSE_MESSAGE { get { return i18n.Translate("sortie_pause_message"); } }

        /// <summary>
        /// The ask-pause keys form a second title and message pair, so the question and the notice
        /// of a pause can be worded apart.
        /// </summary>
        public static string SORTIE_ASK_PAUSE_TITLE { get { return i18n.Translate("sortie_ask_pause_title"); } }
        public static string SORTIE_ASK_PAUSE_MESSAGE { get { return i18n.Translate("sortie_ask_pause_message"); } }

        // MajPression
        public static string MAJ_ERROR { get { return i18n.Translate("maj_error"); } }
        /// <summary>
        /// The error and searching keys take no placeholders, unlike the version and update-message
        /// keys that follow.
        /// </summary>
        public static string MAJ_SEARCHING { get { return i18n.Translate("maj_searching"); } }
        /// <summary>
        /// One "{0}" placeholder is in the key, so when the text goes through String.Format it
        /// takes a single argument.
        /// </summary>
        public static string MAJ_VERSION { get { return i18n.Translate("maj_version_{0}"); } }
        /// <summary>
        /// The key carries two placeholders. If it is passed to String.Format(text, "1.0", "2.0"),
        /// the "{0}" becomes "1.0" and the "{1}" becomes "2.0" wherever they sit in the
        /// translation, so a translation may put them in either order but must keep both.
        /// </summary>
        public static string MAJ_UPDATE_MESSAGE { get { return i18n.Translate("maj_update_message_{0}_{1}"); } }
        /// <summary>
        /// The keys spell "succes" with one final s, and the table entries must match that
        /// spelling.
        /// </summary>
        public static string REMARQUE_SUCCES_SEND_TITLE { get { return i18n.Translate("remarque_succes_send_title"); } }
        public static string REMARQUE_SUCCES_SEND_MESSAGE { get { return i18n.Translate("remarque_succes_send_message"); } }
        public static string REMARQUE_ERROR_SEND_TITLE { get { return i18n.Translate("remarque_error_send_title"); } }
        public static string REMARQUE_ERROR_SEND_MESSAGE { get { return i18n.Translate("remarque_error_send_message"); } }
        /// <summary>
        /// Front and rear tyre labels use the plain keys "pneu_avant" and "pneu_arriere", and
        /// weight uses "weight", with no section prefix.
        /// </summary>
        public static string PNEU_AVANT { get { return i18n.Translate("pneu_avant"); } }
        public static string PNEU_ARRIERE { get { return i18n.Translate("pneu_arriere"); } }
        public static string WEIGHT { get { return i18n.Translate("weight"); } }

        /// <summary>
        /// The key carries "{0}", so this result is presumably meant to be passed through
        /// String.Format with the section value.
        /// </summary>
        public static string SORTIE_SECTION { get { return i18n.Translate("sortie_section_{0}"); } }
		/// <summary>
		/// These technical labels (renfort, tubeless, tubetype) use bare keys with no "sortie_"
		/// prefix, though the properties have one.
		/// </summary>
		public static string SORTIE_AVEC_RENFORT { get { return i18n.Translate("avec_renfort"); } }
        /// <summary>
        /// Like the renfort key above, the key has no "sortie_" prefix, so the same entry is shared
        /// by any caller of this key.
        /// </summary>
        public static string SORTIE_SANS_RENFORT { get { return i18n.Translate("sans_renfort"); } }
        /// <summary>
        /// The technology labels also drop the "techno" part of the property name: the keys are
        /// just "tubeless_ready" and "tubetype".
        /// </summary>
        public static string SORTIE_TECHNO_TUBELESS_READY { get { return i18n.Translate("tubeless_ready"); } }
        public static string SORTIE_TECHNO_TUBETYPE { get { return i18n.Translate("tubetype"); } }

		// Newsletter
		public static string NEWSLETTER_SUBSCRIBE_ERROR_TITLE { get { return i18n.Translate("newsletter_subscriber_error_title"); } }
		/// <summary>
		/// The newsletter keys say "subscriber" and "unsubscriber" where the properties say
		/// SUBSCRIBE and UNSUBSCRIBE, and the tables must use the key spelling.
		/// </summary>
		public static string NEWSLETTER_SUBSCRIBE_ERROR_MESSAGE { get { return i18n.Translate("newsletter_subscriber_error_message"); } }
		public static string NEWSLETTER_UNSUBSCRIBE_ERROR_TITLE { get { return i18n.Translate("newsletter_unsubscriber_error_title"); } }
		public static string NEWSLETTER_UNSUBSCRIBE_ERROR_MESSAGE { get { return i18n.Translate("newsletter_unsubscriber_error_message"); } }
		/// <summary>
		/// This validation text is separate from the newsletter error pairs above.
		/// </summary>
		public static string YOUR_EMAIL_NOT_VALID { get { return i18n.Translate("your_email_not_valid"); } }
		/// <summary>
		/// The subscribe and unsubscribe action labels use keys that mirror the property names,
		/// unlike the error keys above.
		/// </summary>
		public static string UNSUBSCRIBE_TO_NEWSLETTER { get { return i18n.Translate("unsubscribe_to_newsletter"); } }
		public static string SUBSCRIBE_TO_NEWSLETTER { get { return i18n.Translate("subscribe_to_newsletter"); } }
		/// <summary>
		/// ACCEPT and REFUSE read the generic keys "accept" and "refuse" with no section prefix.
		/// </summary>
		public static string ACCEPT { get { return i18n.Translate("accept"); } }
		public static string REFUSE { get { return i18n.Translate("refuse"); } }

        // Firebase
        public static string ASK_FIREBASE_POPUP_TITLE { get { return i18n.Translate("ask_firebase_popup_title"); } }
        /// <summary>
        /// The Firebase popup title and message form a pair; the account label below is a separate
        /// key.
        /// </summary>
        public static string ASK_FIREBASE_POPUP_MESSAGE { get { return i18n.Translate("ask_firebase_popup_message"); } }
        /// <summary>
        /// This label key, "account_firebase_label", is separate from the popup pair, so the
        /// account screen text can be worded apart from the prompt.
        /// </summary>
        public static string ACCOUNT_FIREBASE_LABEL { get { return i18n.Translate("account_firebase_label"); } }
    }
}

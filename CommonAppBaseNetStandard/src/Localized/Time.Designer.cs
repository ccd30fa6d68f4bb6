namespace CommonAppBaseNetStandard.Localized {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Time {

        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Time() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CommonAppBaseNetStandard.Localized.Time", typeof(Time).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} bis {1} Uhr am {2} ähnelt.
        /// </summary>
        public static string _0__bis__1__am__2_ {
            get {
                return ResourceManager.GetString("_0__bis__1__am__2_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} bis {1} Uhr ähnelt.
        /// </summary>
        public static string _0__bis__1__Uhr {
            get {
                return ResourceManager.GetString("_0__bis__1__Uhr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} Minuten ähnelt.
        /// </summary>
        public static string _0__Minuten {
            get {
                return ResourceManager.GetString("_0__Minuten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} Stunden ähnelt.
        /// </summary>
        public static string _0__Stunden {
            get {
                return ResourceManager.GetString("_0__Stunden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} Uhr am {1} bis {2} Uhr am {3} ähnelt.
        /// </summary>
        public static string _0__Uhr_am__1__bis__2__Uhr_am__3_ {
            get {
                return ResourceManager.GetString("_0__Uhr_am__1__bis__2__Uhr_am__3_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} Zeiteinträge wurden erstellt ähnelt.
        /// </summary>
        public static string _0__Zeiteinträge_wurden_erstellt {
            get {
                return ResourceManager.GetString("_0__Zeiteinträge_wurden_erstellt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 1 Minute ähnelt.
        /// </summary>
        public static string _1_Minute {
            get {
                return ResourceManager.GetString("_1_Minute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 1 Stunde ähnelt.
        /// </summary>
        public static string _1_Stunde {
            get {
                return ResourceManager.GetString("_1_Stunde", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;h3&gt;Zeiteintrag ist abgeschlossen&lt;/h3&gt;
        ///Dieser Zeiteintrag ist abgeschlossen. Da Sie ein Administrator sind, können Sie den Eintrag aber trotzdem ändern. ähnelt.
        /// </summary>
        public static string _h3_Zeiteintrag_ist_abgeschlossen__h3_Dieser_Zeiteintrag_ist_abgeschlossen__Da_Sie_ein_Administrator_sind__koennen_Sie_den_Eintrag_aber_trotzdem_aendern_ {
            get {
                return ResourceManager.GetString("_h3_Zeiteintrag_ist_abgeschlossen__h3_Dieser_Zeiteintrag_ist_abgeschlossen__Da_Sie_ein_Administrator_sind__koennen_Sie_den_Eintrag_aber_trotzdem_aendern_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;h3&gt;Zeiteintrag ist abgeschlossen&lt;/h3&gt;
        ///Dieser Zeiteintrag ist abgeschlossen. Da Sie ein Administrator sind, können Sie den Zeiteintrag trotzdem löschen. ähnelt.
        /// </summary>
        public static string _h3_Zeiteintrag_ist_abgeschlossen__h3_Dieser_Zeiteintrag_ist_abgeschlossen__Da_Sie_ein_Administrator_sind__können_Sie_den_Zeiteintrag_trotzdem_löschen_ {
            get {
                return ResourceManager.GetString("_h3_Zeiteintrag_ist_abgeschlossen__h3_Dieser_Zeiteintrag_ist_abgeschlossen__Da_Sie_ein_Administrator_sind__können_Sie_den_Zeiteintrag_trotzdem_löschen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &lt;h3&gt;Zeiteintrag liegt vor dem Buchungsschluss&lt;/h3&gt;Übergehbar ähnelt.
        /// </summary>
        public static string _h3_Zeiteintrag_liegt_vor_dem_Buchungsschluss__Uebergehbar {
            get {
                return ResourceManager.GetString("_h3_Zeiteintrag_liegt_vor_dem_Buchungsschluss__Uebergehbar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die  und ähnelt.
        /// </summary>
        public static string _und_ {
            get {
                return ResourceManager.GetString("_und_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiteinträge vor dem Buchungsschluss können nur von Administratoren mittels der Zeiteintragsverwaltung erstellt werden. ähnelt.
        /// </summary>
        public static string _Zeiteinträge_vor_dem_Buchungsschluss_können_nur_von_Administratoren_mittels_der_Zeiteintragsverwaltung_erstellt_werden_ {
            get {
                return ResourceManager.GetString("_Zeiteinträge_vor_dem_Buchungsschluss_können_nur_von_Administratoren_mittels_der_Zeiteintragsverwaltung_erstellt_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abrechenbarkeit ähnelt.
        /// </summary>
        public static string Abrechenbarkeit {
            get {
                return ResourceManager.GetString("Abrechenbarkeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abschließen ähnelt.
        /// </summary>
        public static string Abschliessen {
            get {
                return ResourceManager.GetString("Abschliessen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abschließen &amp; Freigeben ähnelt.
        /// </summary>
        public static string Abschließen___Freigeben {
            get {
                return ResourceManager.GetString("Abschließen___Freigeben", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aktueller ähnelt.
        /// </summary>
        public static string Aktueller {
            get {
                return ResourceManager.GetString("Aktueller", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die alle Filter entfernen ähnelt.
        /// </summary>
        public static string alle_Filter_entfernen {
            get {
                return ResourceManager.GetString("alle_Filter_entfernen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle Zeiteinträge ähnelt.
        /// </summary>
        public static string Alle_Zeiteintraege {
            get {
                return ResourceManager.GetString("Alle_Zeiteintraege", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Als neue Stoppuhr starten ähnelt.
        /// </summary>
        public static string Als_neue_Stoppuhr_starten {
            get {
                return ResourceManager.GetString("Als_neue_Stoppuhr_starten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die am ähnelt.
        /// </summary>
        public static string am {
            get {
                return ResourceManager.GetString("am", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Arbeitsstunden ähnelt.
        /// </summary>
        public static string Arbeitsstunden {
            get {
                return ResourceManager.GetString("Arbeitsstunden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausloggen ähnelt.
        /// </summary>
        public static string Ausloggen {
            get {
                return ResourceManager.GetString("Ausloggen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beliebiges Datum wählen ähnelt.
        /// </summary>
        public static string Beliebiges_Datum_wählen {
            get {
                return ResourceManager.GetString("Beliebiges_Datum_wählen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bereits bestehender Zeiteintrag ähnelt.
        /// </summary>
        public static string Bereits_bestehender_Zeiteintrag {
            get {
                return ResourceManager.GetString("Bereits_bestehender_Zeiteintrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bestehende Zeiteinträge ähnelt.
        /// </summary>
        public static string Bestehende_Zeiteinträge {
            get {
                return ResourceManager.GetString("Bestehende_Zeiteinträge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die bis ähnelt.
        /// </summary>
        public static string bis {
            get {
                return ResourceManager.GetString("bis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die bis jetzt ähnelt.
        /// </summary>
        public static string bis_jetzt {
            get {
                return ResourceManager.GetString("bis_jetzt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte geben Sie eine gültige Uhrzeit ein, für acht Uhr dreißig zum Beispiel: 8:30 oder 8.30 oder 0830 ähnelt.
        /// </summary>
        public static string Bitte_geben_Sie_eine_gültige_Uhrzeit_ein__für_acht_Uhr_dreißig_zum_Beispiel_8_30_oder_8_30_oder_0830 {
            get {
                return ResourceManager.GetString("Bitte_geben_Sie_eine_gültige_Uhrzeit_ein__für_acht_Uhr_dreißig_zum_Beispiel_8_30_oder_8_30_oder_0830", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte geben Sie eine Tätigkeit ein ähnelt.
        /// </summary>
        public static string Bitte_geben_Sie_eine_Tätigkeit_ein {
            get {
                return ResourceManager.GetString("Bitte_geben_Sie_eine_Tätigkeit_ein", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte waehlen Sie eine Taetigkeit ähnelt.
        /// </summary>
        public static string Bitte_waehlen_Sie_eine_Taetigkeit {
            get {
                return ResourceManager.GetString("Bitte_waehlen_Sie_eine_Taetigkeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte wählen Sie eine bestehende Tätigkeit oder legen Sie eine neue Tätigkeit an! ähnelt.
        /// </summary>
        public static string Bitte_wählen_Sie_eine_bestehende_Tätigkeit_oder_legen_Sie_eine_neue_Tätigkeit_an_ {
            get {
                return ResourceManager.GetString("Bitte_wählen_Sie_eine_bestehende_Tätigkeit_oder_legen_Sie_eine_neue_Tätigkeit_an_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte wählen Sie eine Tätigkeit! ähnelt.
        /// </summary>
        public static string Bitte_wählen_Sie_eine_Tätigkeit_ {
            get {
                return ResourceManager.GetString("Bitte_wählen_Sie_eine_Tätigkeit_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte wählen Sie einen Mitarbeiter ähnelt.
        /// </summary>
        public static string Bitte_wählen_Sie_einen_Mitarbeiter {
            get {
                return ResourceManager.GetString("Bitte_wählen_Sie_einen_Mitarbeiter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Break ähnelt.
        /// </summary>
        public static string Break {
            get {
                return ResourceManager.GetString("Break", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Buchungsschluss setzen ähnelt.
        /// </summary>
        public static string Buchungsschluss_setzen {
            get {
                return ResourceManager.GetString("Buchungsschluss_setzen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ClientSideMiddleDateFormat ähnelt.
        /// </summary>
        public static string ClientSideMiddleDateFormat {
            get {
                return ResourceManager.GetString("ClientSideMiddleDateFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ClientSideTimeEntryListHeaderDateFormatting ähnelt.
        /// </summary>
        public static string ClientSideTimeEntryListHeaderDateFormatting {
            get {
                return ResourceManager.GetString("ClientSideTimeEntryListHeaderDateFormatting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CSV Export ähnelt.
        /// </summary>
        public static string CSV_Export {
            get {
                return ResourceManager.GetString("CSV_Export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Das Kommentarfeld darf höchstens {0} Zeichen lang sein. ähnelt.
        /// </summary>
        public static string Das_Kommentarfeld_darf_höchstens__0__Zeichen_lang_sein_ {
            get {
                return ResourceManager.GetString("Das_Kommentarfeld_darf_höchstens__0__Zeichen_lang_sein_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Das Pausenende muss innerhalb des bereits bestehenden Zeiteintrags liegen. ähnelt.
        /// </summary>
        public static string Das_Pausenende_muss_innerhalb_des_bereits_bestehenden_Zeiteintrags_liegen_ {
            get {
                return ResourceManager.GetString("Das_Pausenende_muss_innerhalb_des_bereits_bestehenden_Zeiteintrags_liegen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Das Projekt dieses Zeiteintrags ist bereits abgelegt. Sie können diesen Zeiteintrag nur ändern, da Sie ein Administrator sind. ähnelt.
        /// </summary>
        public static string Das_Projekt_dieses_Zeiteintrags_ist_bereits_abgelegt__Sie_koennen_diesen_Zeiteintrag_nur_aendern__da_Sie_ein_Administrator_sind_ {
            get {
                return ResourceManager.GetString("Das_Projekt_dieses_Zeiteintrags_ist_bereits_abgelegt__Sie_koennen_diesen_Zeiteintrag_nur_aendern__da_Sie_ein_Administrator_sind_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Das vorherige Projekt dieses Zeiteintrags: {0}: ist bereits abgelegt. Der Zeiteintrag kann daher nur noch von einem Administrator verändert werden. ähnelt.
        /// </summary>
        public static string Das_vorherige_Projekt_dieses_Zeiteintrags___0___ist_bereits_abgelegt__Der_Zeiteintrag_kann_daher_nur_noch_von_einem_Administrator_veraendert_werden_ {
            get {
                return ResourceManager.GetString("Das_vorherige_Projekt_dieses_Zeiteintrags___0___ist_bereits_abgelegt__Der_Zeiteintrag_kann_daher_nur_noch_von_einem_Administrator_veraendert_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Date must be between {0} and {1} ähnelt.
        /// </summary>
        public static string Date_must_be_between__0__and__1_ {
            get {
                return ResourceManager.GetString("Date_must_be_between__0__and__1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datum ähnelt.
        /// </summary>
        public static string Datum_ {
            get {
                return ResourceManager.GetString("Datum_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dauer ähnelt.
        /// </summary>
        public static string Dauer {
            get {
                return ResourceManager.GetString("Dauer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dauer: ähnelt.
        /// </summary>
        public static string Dauer_ {
            get {
                return ResourceManager.GetString("Dauer_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dauer. ähnelt.
        /// </summary>
        public static string Dauer__ {
            get {
                return ResourceManager.GetString("Dauer__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Delete ähnelt.
        /// </summary>
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Endzeitpunkt muss nach dem Startzeitpunkt liegen. ähnelt.
        /// </summary>
        public static string Der_Endzeitpunkt_muss_nach_dem_Startzeitpunkt_liegen_ {
            get {
                return ResourceManager.GetString("Der_Endzeitpunkt_muss_nach_dem_Startzeitpunkt_liegen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Kommentar darf höchstens 1500 Zeichen lang sein ähnelt.
        /// </summary>
        public static string Der_Kommentar_darf_höchstens_1500_Zeichen_lang_sein {
            get {
                return ResourceManager.GetString("Der_Kommentar_darf_höchstens_1500_Zeichen_lang_sein", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Kommentar darf höchstens {0} Zeichen lang sein. ähnelt.
        /// </summary>
        public static string Der_Kommentar_darf_hoechstens__0__Zeichen_lang_sein_ {
            get {
                return ResourceManager.GetString("Der_Kommentar_darf_hoechstens__0__Zeichen_lang_sein_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Kommentar darf keine spitzen Klammern enthalten ähnelt.
        /// </summary>
        public static string Der_Kommentar_darf_keine_spitzen_Klammern_enthalten {
            get {
                return ResourceManager.GetString("Der_Kommentar_darf_keine_spitzen_Klammern_enthalten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Kunde dieses Zeiteintrags ist bereits abgelegt. Sie können diesen Zeiteintrag nur ändern, da Sie ein Administrator sind. ähnelt.
        /// </summary>
        public static string Der_Kunde_dieses_Zeiteintrags_ist_bereits_abgelegt__Sie_koennen_diesen_Zeiteintrag_nur_aendern__da_Sie_ein_Administrator_sind_ {
            get {
                return ResourceManager.GetString("Der_Kunde_dieses_Zeiteintrags_ist_bereits_abgelegt__Sie_koennen_diesen_Zeiteintrag_nur_aendern__da_Sie_ein_Administrator_sind_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Pausenbeginn muss innerhalb des bereits bestehenden Zeiteintrags liegen. ähnelt.
        /// </summary>
        public static string Der_Pausenbeginn_muss_innerhalb_des_bereits_bestehenden_Zeiteintrags_liegen_ {
            get {
                return ResourceManager.GetString("Der_Pausenbeginn_muss_innerhalb_des_bereits_bestehenden_Zeiteintrags_liegen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Pausenbeginn muss vor dem Pausenende liegen. ähnelt.
        /// </summary>
        public static string Der_Pausenbeginn_muss_vor_dem_Pausenende_liegen_ {
            get {
                return ResourceManager.GetString("Der_Pausenbeginn_muss_vor_dem_Pausenende_liegen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der vorherige Kunde dieses Zeiteintrags: {0}: ist bereits abgelegt. Der Zeiteintrag kann daher nur noch von einem Administrator verändert werden. ähnelt.
        /// </summary>
        public static string Der_vorherige_Kunde_dieses_Zeiteintrags___0___ist_bereits_abgelegt__Der_Zeiteintrag_kann_daher_nur_noch_von_einem_Administrator_veraendert_werden_ {
            get {
                return ResourceManager.GetString("Der_vorherige_Kunde_dieses_Zeiteintrags___0___ist_bereits_abgelegt__Der_Zeiteintrag_kann_daher_nur_noch_von_einem_Administrator_veraendert_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Zeiteintrag &quot;{0}&quot; wurde gelöscht. ähnelt.
        /// </summary>
        public static string Der_Zeiteintrag__0__wurde_gelöscht_ {
            get {
                return ResourceManager.GetString("Der_Zeiteintrag__0__wurde_gelöscht_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Zeiteintrag &quot;{0}&quot; wurde wiederhergestellt.
        ///Da der ursprüngliche ClientSideID des Zeiteintrags bereits existiert, wurde der Zeiteintrag als NEU behandelt. Bitte bedenken Sie, dass der Zeiteintrag nur einmal synchronisiert werden kann! ähnelt.
        /// </summary>
        public static string Der_Zeiteintrag__0__wurde_wiederhergestellt_ {
            get {
                return ResourceManager.GetString("Der_Zeiteintrag__0__wurde_wiederhergestellt_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Zeiteintrag darf nicht an einem Feiertag: {0}: liegen ähnelt.
        /// </summary>
        public static string Der_Zeiteintrag_darf_nicht_an_einem_Feiertag___0___liegen_ {
            get {
                return ResourceManager.GetString("Der_Zeiteintrag_darf_nicht_an_einem_Feiertag___0___liegen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Zeiteintrag darf nicht an einem Sonntag liegen. ähnelt.
        /// </summary>
        public static string Der_Zeiteintrag_darf_nicht_an_einem_Sonntag_liegen_ {
            get {
                return ResourceManager.GetString("Der_Zeiteintrag_darf_nicht_an_einem_Sonntag_liegen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Zeiteintrag ist abgeschlossen. ähnelt.
        /// </summary>
        public static string Der_Zeiteintrag_ist_abgeschlossen_ {
            get {
                return ResourceManager.GetString("Der_Zeiteintrag_ist_abgeschlossen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Zeiteintrag ist länger als 24 Stunden - es kann keine Pause eingefügt werden. ähnelt.
        /// </summary>
        public static string Der_Zeiteintrag_ist_länger_als_24_Stunden___es_kann_keine_Pause_eingefügt_werden_ {
            get {
                return ResourceManager.GetString("Der_Zeiteintrag_ist_länger_als_24_Stunden___es_kann_keine_Pause_eingefügt_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Zeiteintrag liegt teilweise außerhalb des gewählten Zeitintervalls. ähnelt.
        /// </summary>
        public static string Der_Zeiteintrag_liegt_teilweise_außerhalb_des_gewählten_Zeitintervalls_ {
            get {
                return ResourceManager.GetString("Der_Zeiteintrag_liegt_teilweise_außerhalb_des_gewählten_Zeitintervalls_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Zeiteintrag liegt vor dem Buchungsschluss: {0}. Diese Änderung kann nur von einem Administrator mittels der Zeiteintragsverwaltung vorgenommen werden. ähnelt.
        /// </summary>
        public static string Der_Zeiteintrag_liegt_vor_dem_Buchungsschluss___0____Diese_Aenderung_kann_nur_von_einem_Administrator_mittels_der_Zeiteintragsverwaltung_vorgenommen_werden_ {
            get {
                return ResourceManager.GetString("Der_Zeiteintrag_liegt_vor_dem_Buchungsschluss___0____Diese_Aenderung_kann_nur_von_einem_Administrator_mittels_der_Zeiteintragsverwaltung_vorgenommen_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Details ähnelt.
        /// </summary>
        public static string Details {
            get {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die ClientSideID darf nicht überschrieben werden! ähnelt.
        /// </summary>
        public static string Die_ClientSideID_darf_nicht_ueberschrieben_werden_ {
            get {
                return ResourceManager.GetString("Die_ClientSideID_darf_nicht_ueberschrieben_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Startzeit darf nicht vor der Jahr 2008 liegen! ähnelt.
        /// </summary>
        public static string Die_Startzeit_darf_nicht_vor_der_Jahr_2008_liegen_ {
            get {
                return ResourceManager.GetString("Die_Startzeit_darf_nicht_vor_der_Jahr_2008_liegen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Startzeit des Zeiteintrags liegt vor dem Buchungsschluss. ähnelt.
        /// </summary>
        public static string Die_Startzeit_des_Zeiteintrags_liegt_vor_dem_Buchungsschluss_ {
            get {
                return ResourceManager.GetString("Die_Startzeit_des_Zeiteintrags_liegt_vor_dem_Buchungsschluss_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Startzeit des Zeiteintrags liegt vor dem Buchungsschluss: {0} ({1}). ähnelt.
        /// </summary>
        public static string Die_Startzeit_des_Zeiteintrags_liegt_vor_dem_Buchungsschluss___0____1_ {
            get {
                return ResourceManager.GetString("Die_Startzeit_des_Zeiteintrags_liegt_vor_dem_Buchungsschluss___0____1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Startzeit muss in der Vergangenheit liegen. ähnelt.
        /// </summary>
        public static string Die_Startzeit_muss_in_der_Vergangenheit_liegen_ {
            get {
                return ResourceManager.GetString("Die_Startzeit_muss_in_der_Vergangenheit_liegen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Startzeit muss vor der Endzeit liegen. ähnelt.
        /// </summary>
        public static string Die_Startzeit_muss_vor_der_Endzeit_liegen_ {
            get {
                return ResourceManager.GetString("Die_Startzeit_muss_vor_der_Endzeit_liegen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Startzeit von Stoppuhrzeiteinträgen darf nicht in der Zukunft liegen! ähnelt.
        /// </summary>
        public static string Die_Startzeit_von_Stoppuhrzeiteintraegen_darf_nicht_in_der_Zukunft_liegen_ {
            get {
                return ResourceManager.GetString("Die_Startzeit_von_Stoppuhrzeiteintraegen_darf_nicht_in_der_Zukunft_liegen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Stoppuhr wurde vor dem Buchungsschluss gestartet und kann daher nur von einem Administrator mittels der Zeiteintragsverwaltung angehalten werden. ähnelt.
        /// </summary>
        public static string Die_Stoppuhr_wurde_vor_dem_Buchungsschluss_gestartet_und_kann_daher_nur_von_einem_Administrator_mittels_der_Zeiteintragsverwaltung_angehalten_werden_ {
            get {
                return ResourceManager.GetString("Die_Stoppuhr_wurde_vor_dem_Buchungsschluss_gestartet_und_kann_daher_nur_von_einem_Administrator_mittels_der_Zeiteintragsverwaltung_angehalten_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Tätigkeit darf höchstens 100 Zeichen lang sein. ähnelt.
        /// </summary>
        public static string Die_Tätigkeit_darf_höchstens_100_Zeichen_lang_sein {
            get {
                return ResourceManager.GetString("Die_Tätigkeit_darf_höchstens_100_Zeichen_lang_sein", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die ursprüngliche Startzeit des Zeiteintrags lag vor dem Buchungsschluss: {0}. Der Zeiteintrag kann nur noch von einem Administrator mittels der Zeiteintragsverwaltung verändert werden. ähnelt.
        /// </summary>
        public static string Die_ursprüngliche_Startzeit_des_Zeiteintrags_lag_vor_dem_Buchungsschluss___0____Der_Zeiteintrag_kann_nur_noch_von_einem_Administrator_mittels_der_Zeiteintragsverwaltung_verändert_werden_ {
            get {
                return ResourceManager.GetString("Die_ursprüngliche_Startzeit_des_Zeiteintrags_lag_vor_dem_Buchungsschluss___0____Der_Zeiteintrag_kann_nur_noch_von_einem_Administrator_mittels_der_Zeiteintragsverwaltung_verändert_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Diese Tätigkeit ist bereits abgelegt und kann daher nicht mehr bebucht werden! ähnelt.
        /// </summary>
        public static string Diese_Tätigkeit_ist_bereits_abgelegt_und_kann_daher_nicht_mehr_bebucht_werden_ {
            get {
                return ResourceManager.GetString("Diese_Tätigkeit_ist_bereits_abgelegt_und_kann_daher_nicht_mehr_bebucht_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dieser Kunde ist bereits abgelegt und kann daher nicht mehr bebucht werden! ähnelt.
        /// </summary>
        public static string Dieser_Kunde_ist_bereits_abgelegt_und_kann_daher_nicht_mehr_bebucht_werden_ {
            get {
                return ResourceManager.GetString("Dieser_Kunde_ist_bereits_abgelegt_und_kann_daher_nicht_mehr_bebucht_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dieser Tag liegt vor dem Buchungsschluss. ähnelt.
        /// </summary>
        public static string Dieser_Tag_liegt_vor_dem_Buchungsschluss_ {
            get {
                return ResourceManager.GetString("Dieser_Tag_liegt_vor_dem_Buchungsschluss_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dieser Zeiteintrag gehört einem anderen Mitarbeiter und darf daher nur von einem {0} geändert werden. ähnelt.
        /// </summary>
        public static string Dieser_Zeiteintrag_gehört_einem_anderen_Mitarbeiter_und_darf_daher_nur_von_einem__0__geändert_werden_ {
            get {
                return ResourceManager.GetString("Dieser_Zeiteintrag_gehört_einem_anderen_Mitarbeiter_und_darf_daher_nur_von_einem__0__geändert_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dieser Zeiteintrag ist abgeschlossen und kann daher nur noch von Administratoren in der Zeiteintragsverwaltung verändert werden! ähnelt.
        /// </summary>
        public static string Dieser_Zeiteintrag_ist_abgeschlossen_und_kann_daher_nur_noch_von_Administratoren_in_der_Zeiteintragsverwaltung_verändert_werden_ {
            get {
                return ResourceManager.GetString("Dieser_Zeiteintrag_ist_abgeschlossen_und_kann_daher_nur_noch_von_Administratoren_in_der_Zeiteintragsverwaltung_verändert_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dieser Zeiteintrag ist abgeschlossen und kann daher nur von Administratoren geaendert oder geloescht werden! ähnelt.
        /// </summary>
        public static string Dieser_Zeiteintrag_ist_abgeschlossen_und_kann_daher_nur_von_Administratoren_geaendert_oder_geloescht_werden_ {
            get {
                return ResourceManager.GetString("Dieser_Zeiteintrag_ist_abgeschlossen_und_kann_daher_nur_von_Administratoren_geaendert_oder_geloescht_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dieses Projekt ist bereits abgelegt und kann daher nicht mehr bebucht werden! ähnelt.
        /// </summary>
        public static string Dieses_Projekt_ist_bereits_abgelegt_und_kann_daher_nicht_mehr_bebucht_werden {
            get {
                return ResourceManager.GetString("Dieses_Projekt_ist_bereits_abgelegt_und_kann_daher_nicht_mehr_bebucht_werden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Duration time entry must start on midnight and have an end time. ähnelt.
        /// </summary>
        public static string Duration_time_entry_must_start_on_midnight_and_have_an_end_time_ {
            get {
                return ResourceManager.GetString("Duration_time_entry_must_start_on_midnight_and_have_an_end_time_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Edit ähnelt.
        /// </summary>
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ein  abgeschlossener  Zeiteintrag ähnelt.
        /// </summary>
        public static string ein_nbsp_abgeschlossener_nbsp_Zeiteintrag {
            get {
                return ResourceManager.GetString("ein_nbsp_abgeschlossener_nbsp_Zeiteintrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ein  nicht  abgeschlossener  Zeiteintrag ähnelt.
        /// </summary>
        public static string ein_nbsp_nicht_nbsp_abgeschlossener_nbsp_Zeiteintrag {
            get {
                return ResourceManager.GetString("ein_nbsp_nicht_nbsp_abgeschlossener_nbsp_Zeiteintrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ein Zeiteintrag wurde erstellt ähnelt.
        /// </summary>
        public static string Ein_Zeiteintrag_wurde_erstellt {
            get {
                return ResourceManager.GetString("Ein_Zeiteintrag_wurde_erstellt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eintrag aendern ähnelt.
        /// </summary>
        public static string Eintrag_aendern {
            get {
                return ResourceManager.GetString("Eintrag_aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eintrag erfassen als ähnelt.
        /// </summary>
        public static string Eintrag_erfassen_als {
            get {
                return ResourceManager.GetString("Eintrag_erfassen_als", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eintrag löschen ähnelt.
        /// </summary>
        public static string Eintrag_löschen {
            get {
                return ResourceManager.GetString("Eintrag_löschen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eintragsart ähnelt.
        /// </summary>
        public static string Eintragsart {
            get {
                return ResourceManager.GetString("Eintragsart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Enddatum: ähnelt.
        /// </summary>
        public static string Enddatum_ {
            get {
                return ResourceManager.GetString("Enddatum_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Enddatum fehlt ähnelt.
        /// </summary>
        public static string Enddatum_fehlt {
            get {
                return ResourceManager.GetString("Enddatum_fehlt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ende ähnelt.
        /// </summary>
        public static string Ende {
            get {
                return ResourceManager.GetString("Ende", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die EndTime must be null or equal or higher than StartTime ähnelt.
        /// </summary>
        public static string EndTime_must_be_null_or_equal_or_higher_than_StartTime {
            get {
                return ResourceManager.GetString("EndTime_must_be_null_or_equal_or_higher_than_StartTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Endzeit ähnelt.
        /// </summary>
        public static string Endzeit {
            get {
                return ResourceManager.GetString("Endzeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Endzeit: ähnelt.
        /// </summary>
        public static string Endzeit_ {
            get {
                return ResourceManager.GetString("Endzeit_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Endzeitpunkt fehlt ähnelt.
        /// </summary>
        public static string Endzeitpunkt_fehlt {
            get {
                return ResourceManager.GetString("Endzeitpunkt_fehlt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es wurden keine Zeiteinträge für diese Suchkriterien gefunden. ähnelt.
        /// </summary>
        public static string Es_wurden_keine_Zeiteinträge_für_diese_Suchkriterien_gefunden_ {
            get {
                return ResourceManager.GetString("Es_wurden_keine_Zeiteinträge_für_diese_Suchkriterien_gefunden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Für diesen Zeiteintrag ist keine Kundeneinsatzquittung verfügbar, da der Zeiteintrag keinem Kunden zugeordnet ist. ähnelt.
        /// </summary>
        public static string F_uuml_r_diesen_Zeiteintrag_ist_keine_Kundeneinsatzquittung_verf_uuml_gbar__da_der_Zeiteintrag_keinem_Kunden_zugeordnet_ist_ {
            get {
                return ResourceManager.GetString("F_uuml_r_diesen_Zeiteintrag_ist_keine_Kundeneinsatzquittung_verf_uuml_gbar__da_der_Zeiteintrag_keinem_Kunden_zugeordnet_ist_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Für diesen Zeiteintrag ist noch keine Kundeneinsatzquittung verfügbar, da es ein laufender Stoppuhr-Zeiteintrag ist. Halten Sie zunächst die Stoppuhr an. ähnelt.
        /// </summary>
        public static string F_uuml_r_diesen_Zeiteintrag_ist_noch_keine_Kundeneinsatzquittung_verf_uuml_gbar__da_es_ein_laufender_Stoppuhr_Zeiteintrag_ist__Halten_Sie_zun_auml_chst_die_Stoppuhr_an_ {
            get {
                return ResourceManager.GetString("F_uuml_r_diesen_Zeiteintrag_ist_noch_keine_Kundeneinsatzquittung_verf_uuml_gbar__da_es_ein_laufender_Stoppuhr_Zeiteintrag_ist__Halten_Sie_zun_auml_chst_die_Stoppuhr_an_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Filterkriterien ähnelt.
        /// </summary>
        public static string Filterkriterien {
            get {
                return ResourceManager.GetString("Filterkriterien", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ihr erster Zeiteintrag wurde erfolgreich erstellt ähnelt.
        /// </summary>
        public static string FIRST_TIME_ENTRY_CREATED {
            get {
                return ResourceManager.GetString("FIRST_TIME_ENTRY_CREATED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Willkommen!
        ///
        ///Ihr erster Zeiteintrag wurde erfolgreich erstellt. Sie können Ihren Zeiteintrag anpassen oder einen weiteren Zeiteintrag erstellen.
        ///Dazu klicken Sie auf die Ziffern &quot;0:00&quot; beziehungsweise auf das &quot;+&quot;-Symbol in der oberen rechten Ecke. ähnelt.
        /// </summary>
        public static string FIRST_TIME_ENTRY_HELP_MESSAGE {
            get {
                return ResourceManager.GetString("FIRST_TIME_ENTRY_HELP_MESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Freigeben ähnelt.
        /// </summary>
        public static string Freigeben {
            get {
                return ResourceManager.GetString("Freigeben", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Für diesen Tag gibt es keine Zeiteinträge. ähnelt.
        /// </summary>
        public static string Für_diesen_Tag_gibt_es_keine_Zeiteinträge_ {
            get {
                return ResourceManager.GetString("Für_diesen_Tag_gibt_es_keine_Zeiteinträge_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Geben Sie eine gültige Dauer ein, so ist zum Beispiel für zwei Stunden und dreißig Minuten 2:30 oder 2.30 oder 2.5 möglich. ähnelt.
        /// </summary>
        public static string Geben_Sie_eine_gültige_Dauer_ein__z_B__für_zwei_Stunden_und_dreißig_Minuten_2_30_oder_2_30_oder_2_5 {
            get {
                return ResourceManager.GetString("Geben_Sie_eine_gültige_Dauer_ein__z_B__für_zwei_Stunden_und_dreißig_Minuten_2_30_oder_2_30_oder_2_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gesamtdauer ähnelt.
        /// </summary>
        public static string Gesamtdauer {
            get {
                return ResourceManager.GetString("Gesamtdauer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die gestartet am ähnelt.
        /// </summary>
        public static string gestartet_am {
            get {
                return ResourceManager.GetString("gestartet_am", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die heute ähnelt.
        /// </summary>
        public static string heute {
            get {
                return ResourceManager.GetString("heute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ihr alter Stoppuhr-Zeiteintrag wurde gespeichert und eine neue Stoppuhr mit der gleichen Beschreibung angelegt. ähnelt.
        /// </summary>
        public static string Ihr_alter_Stoppuhr_Zeiteintrag_wurde_gespeichert_und_eine_neue_Stoppuhr_mit_der_gleichen_Beschreibung_angelegt_ {
            get {
                return ResourceManager.GetString("Ihr_alter_Stoppuhr_Zeiteintrag_wurde_gespeichert_und_eine_neue_Stoppuhr_mit_der_gleichen_Beschreibung_angelegt_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ihre Pause von {0} bis {1} wurde eingefügt. ähnelt.
        /// </summary>
        public static string Ihre_Pause_von__0__bis__1__wurde_eingefügt_ {
            get {
                return ResourceManager.GetString("Ihre_Pause_von__0__bis__1__wurde_eingefügt_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Invalid TimeEntry ID ähnelt.
        /// </summary>
        public static string Invalid_TimeEntry_ID {
            get {
                return ResourceManager.GetString("Invalid_TimeEntry_ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Invalid User ID ähnelt.
        /// </summary>
        public static string Invalid_User_ID {
            get {
                return ResourceManager.GetString("Invalid_User_ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Jahr ähnelt.
        /// </summary>
        public static string Jahr {
            get {
                return ResourceManager.GetString("Jahr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kommentar ähnelt.
        /// </summary>
        public static string Kommentar {
            get {
                return ResourceManager.GetString("Kommentar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kunde ähnelt.
        /// </summary>
        public static string Kunde {
            get {
                return ResourceManager.GetString("Kunde", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Letzter ähnelt.
        /// </summary>
        public static string Letzter {
            get {
                return ResourceManager.GetString("Letzter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Löschen ähnelt.
        /// </summary>
        public static string Löschen {
            get {
                return ResourceManager.GetString("Löschen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mobile Webseite verlassen ähnelt.
        /// </summary>
        public static string Mobile_Webseite_verlassen {
            get {
                return ResourceManager.GetString("Mobile_Webseite_verlassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die  abgeschlossene  zeiteintraege ähnelt.
        /// </summary>
        public static string nbsp_abgeschlossene_nbsp_zeiteintraege {
            get {
                return ResourceManager.GetString("nbsp_abgeschlossene_nbsp_zeiteintraege", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die  nicht  abgeschlossene  Zeiteintraege ähnelt.
        /// </summary>
        public static string nbsp_nicht_nbsp_abgeschlossene_nbsp_Zeiteintraege {
            get {
                return ResourceManager.GetString("nbsp_nicht_nbsp_abgeschlossene_nbsp_Zeiteintraege", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neue Tätigkeit ähnelt.
        /// </summary>
        public static string Neue_Tätigkeit {
            get {
                return ResourceManager.GetString("Neue_Tätigkeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neue Zeit eintragen ähnelt.
        /// </summary>
        public static string Neue_Zeit_eintragen {
            get {
                return ResourceManager.GetString("Neue_Zeit_eintragen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neue Zeiteinträge dürfen nicht als gelöscht markiert werden! ähnelt.
        /// </summary>
        public static string Neue_Zeiteinträge_dürfen_nicht_als_gelöscht_markiert_werden_ {
            get {
                return ResourceManager.GetString("Neue_Zeiteinträge_dürfen_nicht_als_gelöscht_markiert_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neuer Eintrag ähnelt.
        /// </summary>
        public static string Neuer_Eintrag {
            get {
                return ResourceManager.GetString("Neuer_Eintrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Neuer Zeiteintrag ähnelt.
        /// </summary>
        public static string Neuer_Zeiteintrag {
            get {
                return ResourceManager.GetString("Neuer_Zeiteintrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Noch keine Zeiteinträge! ähnelt.
        /// </summary>
        public static string Noch_keine_Zeiteinträge_ {
            get {
                return ResourceManager.GetString("Noch_keine_Zeiteinträge_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Oder meinten Sie: {0}? Dann geben Sie bitte &quot;{1}&quot; ein ähnelt.
        /// </summary>
        public static string Oder_meinten_Sie__0___Dann_geben_Sie_bitte__1__ein_ {
            get {
                return ResourceManager.GetString("Oder_meinten_Sie__0___Dann_geben_Sie_bitte__1__ein_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pause einfügen ähnelt.
        /// </summary>
        public static string Pause_einfügen {
            get {
                return ResourceManager.GetString("Pause_einfügen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pausen können nicht in Dauer-Zeiteinträge eingefügt werden! ähnelt.
        /// </summary>
        public static string Pausen_können_nicht_in_Dauer_Zeiteinträge_eingefügt_werden_ {
            get {
                return ResourceManager.GetString("Pausen_können_nicht_in_Dauer_Zeiteinträge_eingefügt_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pausen können nur in Zeiteinträge mit einer Dauer von weniger als 24 Stunden eingefügt werden ähnelt.
        /// </summary>
        public static string Pausen_können_nur_in_Zeiteinträge_mit_einer_Dauer_von_weniger_als_24_Stunden_eingefügt_werden {
            get {
                return ResourceManager.GetString("Pausen_können_nur_in_Zeiteinträge_mit_einer_Dauer_von_weniger_als_24_Stunden_eingefügt_werden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pausenbeginn: ähnelt.
        /// </summary>
        public static string Pausenbeginn_ {
            get {
                return ResourceManager.GetString("Pausenbeginn_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pausendauer: ähnelt.
        /// </summary>
        public static string Pausendauer_ {
            get {
                return ResourceManager.GetString("Pausendauer_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pausenende: ähnelt.
        /// </summary>
        public static string Pausenende_ {
            get {
                return ResourceManager.GetString("Pausenende_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Projekt ähnelt.
        /// </summary>
        public static string Projekt {
            get {
                return ResourceManager.GetString("Projekt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Quittung ähnelt.
        /// </summary>
        public static string Receipt {
            get {
                return ResourceManager.GetString("Receipt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rückgängig machen ähnelt.
        /// </summary>
        public static string Rückgängig_machen {
            get {
                return ResourceManager.GetString("Rückgängig_machen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Speichern &amp; Stoppuhr anhalten ähnelt.
        /// </summary>
        public static string SAVE_AND_STOP {
            get {
                return ResourceManager.GetString("SAVE_AND_STOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ServerSideTimeEntryListHeaderDateFormatting ähnelt.
        /// </summary>
        public static string ServerSideTimeEntryListHeaderDateFormatting {
            get {
                return ResourceManager.GetString("ServerSideTimeEntryListHeaderDateFormatting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie dürfen nicht mehr als {0} Arbeitsstunden pro {1} und Mitarbeiter verbuchen!
        ///Derzeit sind in anderen Zeiteinträgen bereits {2} verbucht und somit noch {3} übrig ähnelt.
        /// </summary>
        public static string Sie_duerfen_nicht_mehr_als__0__Arbeitsstunden_pro__1__und_Mitarbeiter_verbuchen__Derzeit_sind_in_anderen_Zeiteinträgen_bereits__2__verbucht_und_somit_noch__3__uebrig_ {
            get {
                return ResourceManager.GetString("Sie_duerfen_nicht_mehr_als__0__Arbeitsstunden_pro__1__und_Mitarbeiter_verbuchen__Derzeit_sind_in_anderen_Zeiteinträgen_bereits__2__verbucht_und_somit_noch__3__uebrig_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie dürfen nicht mehr als {0} Arbeitsstunden pro {1} verbuchen!
        ///Derzeit haben Sie in anderen Zeiteinträgen bereits {2} verbucht und haben somit noch {3} übrig. ähnelt.
        /// </summary>
        public static string Sie_duerfen_nicht_mehr_als__0__Arbeitsstunden_pro__1__verbuchen__Derzeit_haben_Sie_in_anderen_Zeiteintraegen_bereits__2__verbucht_und_haben_somit_noch__3__uebrig_ {
            get {
                return ResourceManager.GetString("Sie_duerfen_nicht_mehr_als__0__Arbeitsstunden_pro__1__verbuchen__Derzeit_haben_Sie_in_anderen_Zeiteintraegen_bereits__2__verbucht_und_haben_somit_noch__3__uebrig_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie sind nicht berechtigt, Stoppuhr-Zeiteinträge anzulegen! ähnelt.
        /// </summary>
        public static string Sie_sind_nicht_berechtigt__Stoppuhr_Zeiteinträge_anzulegen_ {
            get {
                return ResourceManager.GetString("Sie_sind_nicht_berechtigt__Stoppuhr_Zeiteinträge_anzulegen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie sind nicht berechtigt Zeiteinträge mit bloßer Angabe der Zeiteintragsdauer zu erstellen ähnelt.
        /// </summary>
        public static string Sie_sind_nicht_berechtigt__Zeiteinträge_mit_bloßer_Angabe_der_Zeiteintragsdauer_zu_erstellen {
            get {
                return ResourceManager.GetString("Sie_sind_nicht_berechtigt__Zeiteinträge_mit_bloßer_Angabe_der_Zeiteintragsdauer_zu_erstellen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie sind nicht berechtigt Zeiteinträge mit Start- und Endzeitpunkt zu erstellen ähnelt.
        /// </summary>
        public static string Sie_sind_nicht_berechtigt__Zeiteinträge_mit_Start__und_Endzeitpunkt_zu_erstellen {
            get {
                return ResourceManager.GetString("Sie_sind_nicht_berechtigt__Zeiteinträge_mit_Start__und_Endzeitpunkt_zu_erstellen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie sind nicht berechtigt, Zeiteinträge per Stoppuhr zu erstellen ähnelt.
        /// </summary>
        public static string Sie_sind_nicht_berechtigt__Zeiteinträge_per_Stoppuhr_zu_erstellen {
            get {
                return ResourceManager.GetString("Sie_sind_nicht_berechtigt__Zeiteinträge_per_Stoppuhr_zu_erstellen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Start ähnelt.
        /// </summary>
        public static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Start- und Endzeitpunkt ähnelt.
        /// </summary>
        public static string Start__und_Endzeitpunkt {
            get {
                return ResourceManager.GetString("Start__und_Endzeitpunkt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Startdatum ähnelt.
        /// </summary>
        public static string Startdatum {
            get {
                return ResourceManager.GetString("Startdatum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Startdatum: ähnelt.
        /// </summary>
        public static string Startdatum_ {
            get {
                return ResourceManager.GetString("Startdatum_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Startdatum fehlt ähnelt.
        /// </summary>
        public static string Startdatum_fehlt {
            get {
                return ResourceManager.GetString("Startdatum_fehlt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Starten ähnelt.
        /// </summary>
        public static string Starten {
            get {
                return ResourceManager.GetString("Starten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die StartEnd time entry must have an end time. ähnelt.
        /// </summary>
        public static string StartEnd_time_entry_must_have_an_end_time_ {
            get {
                return ResourceManager.GetString("StartEnd_time_entry_must_have_an_end_time_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Startzeit ähnelt.
        /// </summary>
        public static string Startzeit {
            get {
                return ResourceManager.GetString("Startzeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Startzeit: ähnelt.
        /// </summary>
        public static string Startzeit_ {
            get {
                return ResourceManager.GetString("Startzeit_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Startzeitpunkt fehlt ähnelt.
        /// </summary>
        public static string Startzeitpunkt_fehlt {
            get {
                return ResourceManager.GetString("Startzeitpunkt_fehlt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stoppen ähnelt.
        /// </summary>
        public static string Stoppen {
            get {
                return ResourceManager.GetString("Stoppen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stoppuhr ähnelt.
        /// </summary>
        public static string Stoppuhr {
            get {
                return ResourceManager.GetString("Stoppuhr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stoppuhr anhalten ähnelt.
        /// </summary>
        public static string Stoppuhr_anhalten {
            get {
                return ResourceManager.GetString("Stoppuhr_anhalten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stoppuhr für {0} läuft ähnelt.
        /// </summary>
        public static string Stoppuhr_für__0__läuft {
            get {
                return ResourceManager.GetString("Stoppuhr_für__0__läuft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stoppuhr läuft ähnelt.
        /// </summary>
        public static string Stoppuhr_laeuft {
            get {
                return ResourceManager.GetString("Stoppuhr_laeuft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stoppuhr läuft ähnelt.
        /// </summary>
        public static string Stoppuhr_läuft {
            get {
                return ResourceManager.GetString("Stoppuhr_läuft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stoppuhr neu starten ähnelt.
        /// </summary>
        public static string Stoppuhr_neu_starten {
            get {
                return ResourceManager.GetString("Stoppuhr_neu_starten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stoppuhr starten ähnelt.
        /// </summary>
        public static string Stoppuhr_starten {
            get {
                return ResourceManager.GetString("Stoppuhr_starten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stoppuhr-Zeiteintrag ähnelt.
        /// </summary>
        public static string Stoppuhr_Zeiteintrag {
            get {
                return ResourceManager.GetString("Stoppuhr_Zeiteintrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stoppuhrzeiteinträge können nicht abgeschlossen werden! ähnelt.
        /// </summary>
        public static string Stoppuhrzeiteinträge_können_nicht_abgeschlossen_werden_ {
            get {
                return ResourceManager.GetString("Stoppuhrzeiteinträge_können_nicht_abgeschlossen_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die StopWatch time entry must have no end time. ähnelt.
        /// </summary>
        public static string StopWatch_time_entry_must_have_no_end_time_ {
            get {
                return ResourceManager.GetString("StopWatch_time_entry_must_have_no_end_time_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stoppuhr wurde gestartet ähnelt.
        /// </summary>
        public static string STOPWATCH_TIME_ENTRY_STARTED {
            get {
                return ResourceManager.GetString("STOPWATCH_TIME_ENTRY_STARTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stoppuhr wurde gestoppt ähnelt.
        /// </summary>
        public static string STOPWATCH_TIME_ENTRY_STOPPED {
            get {
                return ResourceManager.GetString("STOPWATCH_TIME_ENTRY_STOPPED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stunden am ähnelt.
        /// </summary>
        public static string Stunden_am {
            get {
                return ResourceManager.GetString("Stunden_am", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Suchen ähnelt.
        /// </summary>
        public static string Suchen {
            get {
                return ResourceManager.GetString("Suchen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Suchergebnisse ähnelt.
        /// </summary>
        public static string Suchergebnisse {
            get {
                return ResourceManager.GetString("Suchergebnisse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tag ähnelt.
        /// </summary>
        public static string Tag {
            get {
                return ResourceManager.GetString("Tag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tagesarbeitszeit ähnelt.
        /// </summary>
        public static string Tagesarbeitszeit {
            get {
                return ResourceManager.GetString("Tagesarbeitszeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tätigkeit ähnelt.
        /// </summary>
        public static string Tätigkeit {
            get {
                return ResourceManager.GetString("Tätigkeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Zeiteintrag &quot;{0}&quot; wurde abgeschlossen. ähnelt.
        /// </summary>
        public static string TimeController_SetLockStatus_Der_Zeiteintrag_wurde_abgeschlossen {
            get {
                return ResourceManager.GetString("TimeController_SetLockStatus_Der_Zeiteintrag_wurde_abgeschlossen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Zeiteintrag &quot;{0}&quot; wurde wieder freigegeben ähnelt.
        /// </summary>
        public static string TimeController_SetLockStatus_Der_Zeiteintrag_wurde_wieder_freigegeben {
            get {
                return ResourceManager.GetString("TimeController_SetLockStatus_Der_Zeiteintrag_wurde_wieder_freigegeben", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte wählen Sie ein Projekt! ähnelt.
        /// </summary>
        public static string TimeEntryViewModel_ProjectID_Bitte_waehlen_Sie_ein_Projekt {
            get {
                return ResourceManager.GetString("TimeEntryViewModel_ProjectID_Bitte_waehlen_Sie_ein_Projekt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dieser Zeiteintrag ist abgeschlossen und kann daher nicht mehr geändert werden. Nur Administratoren können Zeiteintrage wieder aufschließen! ähnelt.
        /// </summary>
        public static string ToolTips_Dieser_Zeiteintrag_ist_abgeschlossen_und_kann_daher_nicht_mehr_geändert_werden__Nur_Administratoren_können_Zeiteintrage_wieder_aufschließen_ {
            get {
                return ResourceManager.GetString("ToolTips_Dieser_Zeiteintrag_ist_abgeschlossen_und_kann_daher_nicht_mehr_geändert_werden__Nur_Administratoren_können_Zeiteintrage_wieder_aufschließen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TrackTime ähnelt.
        /// </summary>
        public static string TrackTime {
            get {
                return ResourceManager.GetString("TrackTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Undelete ähnelt.
        /// </summary>
        public static string Undelete {
            get {
                return ResourceManager.GetString("Undelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ungültige Datumsangabe ähnelt.
        /// </summary>
        public static string Ungültige_Datumsangabe {
            get {
                return ResourceManager.GetString("Ungültige_Datumsangabe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die von - bis ähnelt.
        /// </summary>
        public static string von___bis {
            get {
                return ResourceManager.GetString("von___bis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weitere Aktionen ähnelt.
        /// </summary>
        public static string Weitere_Aktionen {
            get {
                return ResourceManager.GetString("Weitere_Aktionen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weitere Filter ähnelt.
        /// </summary>
        public static string Weitere_Filter {
            get {
                return ResourceManager.GetString("Weitere_Filter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Woche ähnelt.
        /// </summary>
        public static string Woche {
            get {
                return ResourceManager.GetString("Woche", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You need to supply a UserAgent property identifying the EvroTro client software and version in the request header. ähnelt.
        /// </summary>
        public static string You_need_to_supply_a_UserAgent_property_identifying_the_EvroTro_client_software_and_version_in_the_request_header_ {
            get {
                return ResourceManager.GetString("You_need_to_supply_a_UserAgent_property_identifying_the_EvroTro_client_software_and_version_in_the_request_header_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiteinträge ähnelt.
        /// </summary>
        public static string Zeiteintraege {
            get {
                return ResourceManager.GetString("Zeiteintraege", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiteintrag ähnelt.
        /// </summary>
        public static string Zeiteintrag {
            get {
                return ResourceManager.GetString("Zeiteintrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiteintrag ändern ähnelt.
        /// </summary>
        public static string Zeiteintrag_aendern {
            get {
                return ResourceManager.GetString("Zeiteintrag_aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiteintrag anlegen ähnelt.
        /// </summary>
        public static string Zeiteintrag_anlegen {
            get {
                return ResourceManager.GetString("Zeiteintrag_anlegen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiteintrag aus Vorlage ähnelt.
        /// </summary>
        public static string Zeiteintrag_aus_Vorlage {
            get {
                return ResourceManager.GetString("Zeiteintrag_aus_Vorlage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiteintrag erstellen ähnelt.
        /// </summary>
        public static string Zeiteintrag_erstellen {
            get {
                return ResourceManager.GetString("Zeiteintrag_erstellen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiteintrag erstellt. Achtung: Zeitliche Überschneidung mit bereits bestehendem Zeiteintrag. ähnelt.
        /// </summary>
        public static string Zeiteintrag_erstellt__Achtung__Zeitliche_Ueberschneidung_mit_bereits_bestehendem_Zeiteintrag_ {
            get {
                return ResourceManager.GetString("Zeiteintrag_erstellt__Achtung__Zeitliche_Ueberschneidung_mit_bereits_bestehendem_Zeiteintrag_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiteintrag geändert ähnelt.
        /// </summary>
        public static string Zeiteintrag_geändert {
            get {
                return ResourceManager.GetString("Zeiteintrag_geändert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiteintrag hat bereits existierende ClientSideID! ähnelt.
        /// </summary>
        public static string Zeiteintrag_hat_bereits_existierende_ClientSideID_ {
            get {
                return ResourceManager.GetString("Zeiteintrag_hat_bereits_existierende_ClientSideID_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiteintrag ist abgeschlossen ähnelt.
        /// </summary>
        public static string Zeiteintrag_ist_abgeschlossen {
            get {
                return ResourceManager.GetString("Zeiteintrag_ist_abgeschlossen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abrechenbar ähnelt.
        /// </summary>
        public static string Zeiteintrag_ist_abrechenbar {
            get {
                return ResourceManager.GetString("Zeiteintrag_ist_abrechenbar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nicht Abrechenbar ähnelt.
        /// </summary>
        public static string Zeiteintrag_ist_nicht_abrechenbar {
            get {
                return ResourceManager.GetString("Zeiteintrag_ist_nicht_abrechenbar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiteintrag konnte nicht erstellt werden! ähnelt.
        /// </summary>
        public static string Zeiteintrag_konnte_nicht_erstellt_werden_ {
            get {
                return ResourceManager.GetString("Zeiteintrag_konnte_nicht_erstellt_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiteintrag konnte nicht geändert werden ähnelt.
        /// </summary>
        public static string Zeiteintrag_konnte_nicht_geändert_werden_ {
            get {
                return ResourceManager.GetString("Zeiteintrag_konnte_nicht_geändert_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiteintrag konnte nicht gespeichert werden ähnelt.
        /// </summary>
        public static string Zeiteintrag_konnte_nicht_gespeichert_werden_ {
            get {
                return ResourceManager.GetString("Zeiteintrag_konnte_nicht_gespeichert_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiteintrag liegt vor dem Buchungsschluss ähnelt.
        /// </summary>
        public static string Zeiteintrag_liegt_vor_dem_Buchungsschluss {
            get {
                return ResourceManager.GetString("Zeiteintrag_liegt_vor_dem_Buchungsschluss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiteintrag löschen ähnelt.
        /// </summary>
        public static string Zeiteintrag_löschen {
            get {
                return ResourceManager.GetString("Zeiteintrag_löschen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiteintrag löschen? ähnelt.
        /// </summary>
        public static string Zeiteintrag_löschen_ {
            get {
                return ResourceManager.GetString("Zeiteintrag_löschen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiteintrag neu anlegen ähnelt.
        /// </summary>
        public static string Zeiteintrag_neu_anlegen {
            get {
                return ResourceManager.GetString("Zeiteintrag_neu_anlegen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiteintrag wirklich löschen? ähnelt.
        /// </summary>
        public static string Zeiteintrag_wirklich_löschen_ {
            get {
                return ResourceManager.GetString("Zeiteintrag_wirklich_löschen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abschließen ähnelt.
        /// </summary>
        public static string Zeiteinträge_abschließen {
            get {
                return ResourceManager.GetString("Zeiteinträge_abschließen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiteinträge filtern ähnelt.
        /// </summary>
        public static string Zeiteinträge_filtern {
            get {
                return ResourceManager.GetString("Zeiteinträge_filtern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Freigeben ähnelt.
        /// </summary>
        public static string Zeiteinträge_freigeben {
            get {
                return ResourceManager.GetString("Zeiteinträge_freigeben", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeiteinträge können nicht komplett gelöscht werden! ähnelt.
        /// </summary>
        public static string Zeiteinträge_koennen_nicht_komplett_gelöscht_werden_ {
            get {
                return ResourceManager.GetString("Zeiteinträge_koennen_nicht_komplett_gelöscht_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Achtung: Zeitliche Überschneidung mit bereits bestehendem Zeiteintrag. ähnelt.
        /// </summary>
        public static string Zeitliche_Ueberschneidung_mit_bereits_bestehendem_Zeiteintrag_ {
            get {
                return ResourceManager.GetString("Zeitliche_Ueberschneidung_mit_bereits_bestehendem_Zeiteintrag_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeitpunkt ähnelt.
        /// </summary>
        public static string Zeitpunkt {
            get {
                return ResourceManager.GetString("Zeitpunkt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeitraum ähnelt.
        /// </summary>
        public static string Zeitraum {
            get {
                return ResourceManager.GetString("Zeitraum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zu Heute springen ähnelt.
        /// </summary>
        public static string Zu_Heute_springen {
            get {
                return ResourceManager.GetString("Zu_Heute_springen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zur Mobilen Webseite ähnelt.
        /// </summary>
        public static string Zur_Mobilen_Webseite {
            get {
                return ResourceManager.GetString("Zur_Mobilen_Webseite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die zur nächsten Woche ähnelt.
        /// </summary>
        public static string zur_nächsten_Woche {
            get {
                return ResourceManager.GetString("zur_nächsten_Woche", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zur normalen Webseite wechseln ähnelt.
        /// </summary>
        public static string Zur_normalen_Webseite_wechseln {
            get {
                return ResourceManager.GetString("Zur_normalen_Webseite_wechseln", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die zur vorherigen Woche ähnelt.
        /// </summary>
        public static string zur_vorherigen_Woche {
            get {
                return ResourceManager.GetString("zur_vorherigen_Woche", resourceCulture);
            }
        }
    }
}

namespace CommonAppBaseNetStandard.Localized {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert.
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CompanyOptions {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CompanyOptions() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CommonAppBaseNetStandard.Localized.CompanyOptions", typeof(CompanyOptions).Assembly);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Abrechenbarkeit ein- oder ausschalten ähnelt.
        /// </summary>
        public static string ___Abrechenbarkeit_ein__oder_ausschalten {
            get {
                return ResourceManager.GetString("___Abrechenbarkeit_ein__oder_ausschalten", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Bestehendes Logo löschen ähnelt.
        /// </summary>
        public static string ___Bestehendes_Logo_löschen {
            get {
                return ResourceManager.GetString("___Bestehendes_Logo_löschen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Buchungsschluss setzen ähnelt.
        /// </summary>
        public static string ___Buchungsschluss_setzen {
            get {
                return ResourceManager.GetString("___Buchungsschluss_setzen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± ...die Bilddatei ist zu groß, und konnte daher nicht gespeichert werden.  (Maximal mögliche Größe: 120 KB / empfohlene Größe: weniger als 50 KB). ähnelt.
        /// </summary>
        public static string ___die_Bilddatei_ist_zu_groß_und_konnte_daher_nicht_gespeichert_werden__Maximal_mögliche_Größe__120_KB___empfohlene_Größe__weniger_als_50_KB_ {
            get {
                return ResourceManager.GetString("___die_Bilddatei_ist_zu_groß_und_konnte_daher_nicht_gespeichert_werden__Maximal_mögliche_Größe__120_KB___empfohlene_Größe__weniger_als_50_KB_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Eingabemethode für Taetigkeiten aendern ähnelt.
        /// </summary>
        public static string ___Eingabemethode_für_Taetigkeiten_aendern {
            get {
                return ResourceManager.GetString("___Eingabemethode_für_Taetigkeiten_aendern", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Fertig - zurück zu den Firmenweiten Einstellungen ähnelt.
        /// </summary>
        public static string ___Fertig___zurück_zu_den_Firmenweiten_Einstellungen {
            get {
                return ResourceManager.GetString("___Fertig___zurück_zu_den_Firmenweiten_Einstellungen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Logo bearbeiten ähnelt.
        /// </summary>
        public static string ___Logo_bearbeiten {
            get {
                return ResourceManager.GetString("___Logo_bearbeiten", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Logo jetzt einbinden ähnelt.
        /// </summary>
        public static string ___Logo_jetzt_einbinden {
            get {
                return ResourceManager.GetString("___Logo_jetzt_einbinden", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Neues Logo hochladen ähnelt.
        /// </summary>
        public static string ___Neues_Logo_hochladen {
            get {
                return ResourceManager.GetString("___Neues_Logo_hochladen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Pausenbuchung ein- oder ausschalten ähnelt.
        /// </summary>
        public static string ___Pausenbuchung_ein__oder_ausschalten {
            get {
                return ResourceManager.GetString("___Pausenbuchung_ein__oder_ausschalten", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Weiteres Zusatzfeld erstellen ähnelt.
        /// </summary>
        public static string ___Weiteres_Zusatzfeld_erstellen {
            get {
                return ResourceManager.GetString("___Weiteres_Zusatzfeld_erstellen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Zuweisung von neuen Projekten festlegen ähnelt.
        /// </summary>
        public static string ___Zuweisung_von_neuen_Projekten_festlegen {
            get {
                return ResourceManager.GetString("___Zuweisung_von_neuen_Projekten_festlegen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ähnelt: 0 Tage vor dem jeweils aktuellen Datum.
        /// </summary>
        public static string _0__Tage_vor_dem_jeweils_aktuellen_Datum {
            get {
                return ResourceManager.GetString("_0__Tage_vor_dem_jeweils_aktuellen_Datum", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ähnelt: &lt;br /&gt;Mitarbeiter können somit heute keine Zeiteinträge vor dem {0} erstellen oder verändern. Um Mitternacht wird der Buchungsschluss automatisch auf den jeweils nächsten Tag ({1}) verschoben..
        /// </summary>
        public static string _br_Mitarbeiter_können_somit_heute_keine_Zeiteinträge_vor_dem__0__erstellen_oder_verändern__Um_Mitternacht_wird_der_Buchungsschluss_automatisch_auf_den_jeweils_nächsten_Tag___1___verschoben_ {
            get {
                return ResourceManager.GetString("_br_Mitarbeiter_können_somit_heute_keine_Zeiteinträge_vor_dem__0__erstellen_oder_verändern__Um_Mitternacht_wird_der_Buchungsschluss_automatisch_auf_den_jeweils_nächsten_Tag___1___verschoben_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ähnelt: &lt;p&gt;Momentan sind keine Zusatzfelder für Zeiteinträge vorhanden&lt;/p&gt;&lt;p&gt;{0}, um Zusatzfelder wie z. B. für gefahrene Kilometer, Spesen oder Materialkosten zu erstellen..
        /// </summary>
        public static string _lt_p_gt_Momentan_sind_keine_Zusatzfelder_für_Zeiteinträge_vorhanden__lt__p_gt__0___um_Zusatzfelder_wie_z_B__für_gefahrene_Kilometer__Spesen_oder_Materialkosten_zu_erstellen {
            get {
                return ResourceManager.GetString("_lt_p_gt_Momentan_sind_keine_Zusatzfelder_für_Zeiteinträge_vorhanden__lt__p_gt__0___um_Zusatzfelder_wie_z_B__für_gefahrene_Kilometer__Spesen_oder_Materialkosten_zu_erstellen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ähnelt: &lt;p&gt;Das Löschen eines Zusatzfeldes kann nicht rückgängig gemacht werden. Alle in diesem Zusatzfeld gesammelten Daten werden ebenfalls unwiderbringlich gelöscht.&lt;/p&gt;&lt;p&gt;Wollen Sie das nachfolgende Zusatzfeld wirklich löschen?.
        /// </summary>
        public static string _p_Das_Löschen_eines_Zusatzfeldes_kann_nicht_rückgängig_gemacht_werden__Alle_in_diesem_Zusatzfeld_gesammelten_Daten_werden_ebenfalls_unwiderbringlich_gelöscht___p__p_Wollen_Sie_das_nachfolgende_Zusatzfeld_wirklich_löschen_ {
            get {
                return ResourceManager.GetString("_p_Das_Löschen_eines_Zusatzfeldes_kann_nicht_rückgängig_gemacht_werden__Alle_in_diesem_Zusatzfeld_gesammelten_Daten_werden_ebenfalls_unwiderbringlich_gelöscht___p__p_Wollen_Sie_das_nachfolgende_Zusatzfeld_wirklich_löschen_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ähnelt: &lt;p&gt;Momentan sind keine Zusatzfelder für Kunden vorhanden&lt;/p&gt;&lt;p&gt;{0}, um Zusatzfelder wie z. B. für eine Kundennummer oder eine Kostenstellennummer zu erstellen.&lt;/p&gt;.
        /// </summary>
        public static string _p_Momentan_sind_keine_Zusatzfelder_für_Kunden_vorhanden___p__0___um_Zusatzfelder_wie_z_B__für_eine_Kundennummer_oder_eine_Kostenstellennummer_zu_erstellen_ {
            get {
                return ResourceManager.GetString("_p_Momentan_sind_keine_Zusatzfelder_für_Kunden_vorhanden___p__0___um_Zusatzfelder_wie_z_B__für_eine_Kundennummer_oder_eine_Kostenstellennummer_zu_erstellen_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ähnelt: &lt;p&gt;Momentan sind keine Zusatzfelder für Mitarbeiter vorhanden&lt;/p&gt;&lt;p&gt;{0}, um Zusatzfelder wie z. B. für eine Personalnummer zu erstellen.&lt;/p&gt;.
        /// </summary>
        public static string _p_Momentan_sind_keine_Zusatzfelder_für_Mitarbeiter_vorhanden___p__0___um_Zusatzfelder_wie_z_B__für_eine_Personalnummer_zu_erstellen_ {
            get {
                return ResourceManager.GetString("_p_Momentan_sind_keine_Zusatzfelder_für_Mitarbeiter_vorhanden___p__0___um_Zusatzfelder_wie_z_B__für_eine_Personalnummer_zu_erstellen_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ähnelt: &lt;p&gt;Momentan sind keine Zusatzfelder für Projekte vorhanden&lt;/p&gt;&lt;p&gt; {0}, um Zusatzfelder wie z. B. für eine Rechnungsnummer oder den Namen des Projektleiters zu erstellen.&lt;/p&gt;.
        /// </summary>
        public static string _p_Momentan_sind_keine_Zusatzfelder_für_Projekte_vorhanden___p___0___um_Zusatzfelder_wie_z_B__für_eine_Rechnungsnummer_oder_den_Namen_des_Projektleiters_zu_erstellen_ {
            get {
                return ResourceManager.GetString("_p_Momentan_sind_keine_Zusatzfelder_für_Projekte_vorhanden___p___0___um_Zusatzfelder_wie_z_B__für_eine_Rechnungsnummer_oder_den_Namen_des_Projektleiters_zu_erstellen_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Momentan sind keine Zusatzfelder für Tätigkeiten vorhanden ähnelt.
        /// </summary>
        public static string _p_Momentan_sind_keine_Zusatzfelder_für_Tätigkeiten_vorhanden {
            get {
                return ResourceManager.GetString("_p_Momentan_sind_keine_Zusatzfelder_für_Tätigkeiten_vorhanden", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Pflichtfeld  ähnelt.
        /// </summary>
        public static string _Pflichtfeld_ {
            get {
                return ResourceManager.GetString("_Pflichtfeld_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ähnelt: &lt;strong&gt;Fester Buchungsschluss&lt;/strong&gt;&lt;br /&gt;Ihre Mitarbeiter können Zeiteinträge vor dem {0} nicht nachträglich erfassen oder verändern. .
        /// </summary>
        public static string _strong_Fester_Buchungsschluss___strong__Ihre_Mitarbeiter_koennen_Zeiteinträge_vor_dem__0__nicht_nachtraeglich_erfassen_oder_veraendern__ {
            get {
                return ResourceManager.GetString("_strong_Fester_Buchungsschluss___strong__Ihre_Mitarbeiter_koennen_Zeiteinträge_vor_dem__0__nicht_nachtraeglich_erfassen_oder_veraendern__", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ähnelt: &lt;strong&gt;Fortlaufender Buchungsschluss&lt;/strong&gt;&lt;br /&gt;Ihre Mitarbeiter könnten Zeiteinträge für die jeweils letzten {0} Tage nachträglich erstellen oder verändern. .
        /// </summary>
        public static string _strong_Fortlaufender_Buchungsschluss___strong__Ihre_Mitarbeiter_könnten_Zeiteinträge_für_die_jeweils_letzten__0__Tage_nachträglich_erstellen_oder_verändern_ {
            get {
                return ResourceManager.GetString("_strong_Fortlaufender_Buchungsschluss___strong__Ihre_Mitarbeiter_könnten_Zeiteinträge_für_die_jeweils_letzten__0__Tage_nachträglich_erstellen_oder_verändern_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ähnelt: &lt;strong&gt;Kein Buchungsschluss&lt;/strong&gt;&lt;br /&gt;Ihre Mitarbeiter können Zeiteinträge beliebig nachträglich erfassen und verändern. .
        /// </summary>
        public static string _strong_Kein_Buchungsschluss___strong__Ihre_Mitarbeiter_können_Zeiteinträge_beliebig_nachträglich_erfassen_und_verändern_ {
            get {
                return ResourceManager.GetString("_strong_Kein_Buchungsschluss___strong__Ihre_Mitarbeiter_können_Zeiteinträge_beliebig_nachträglich_erfassen_und_verändern_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ähnelt: &lt;strong&gt;Noch kein Firmenlogo hochgeladen!&lt;/strong&gt;&lt;br /&gt;Sie können am Anfang jeder Auswertung Ihr Firmenlogo anzeigen lassen. .
        /// </summary>
        public static string _strong_Noch_kein_Firmenlogo_hochgeladen____strong_Sie_können_am_Anfang_jeder_Auswertung_Ihr_Firmenlogo_anzeigen_lassen_ {
            get {
                return ResourceManager.GetString("_strong_Noch_kein_Firmenlogo_hochgeladen____strong_Sie_können_am_Anfang_jeder_Auswertung_Ihr_Firmenlogo_anzeigen_lassen_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ähnelt: &lt;strong&gt;Woechentlicher Buchungsschluss&lt;/strong&gt;&lt;br /&gt;Ihre Mitarbeiter können Zeiteintraege vor der aktuellen Kalenderwoche nicht nachtraeglich erfassen oder veraendern. .
        /// </summary>
        public static string _strong_Woechentlicher_Buchungsschluss___strong__Ihre_Mitarbeiter_können_Zeiteintraege_vor_der_aktuellen_Kalenderwoche_nicht_nachtraeglich_erfassen_oder_veraendern_ {
            get {
                return ResourceManager.GetString("_strong_Woechentlicher_Buchungsschluss___strong__Ihre_Mitarbeiter_können_Zeiteintraege_vor_der_aktuellen_Kalenderwoche_nicht_nachtraeglich_erfassen_oder_veraendern_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ähnelt: z. B.  1:30 für eine Stunde und 30 Minuten.
        /// </summary>
        public static string _z_B__1_30_für_eine_Stunde_und_30_Minuten_ {
            get {
                return ResourceManager.GetString("_z_B__1_30_für_eine_Stunde_und_30_Minuten_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ähnelt: z. B.  1,5 für eine Stunde und 30 Minuten.
        /// </summary>
        public static string _z_B__1_5_für_eine_Stunde_und_30_Minuten_ {
            get {
                return ResourceManager.GetString("_z_B__1_5_für_eine_Stunde_und_30_Minuten_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Abrechenbarkeit ein- oder ausschalten ähnelt.
        /// </summary>
        public static string Abrechenbarkeit_ein__oder_ausschalten {
            get {
                return ResourceManager.GetString("Abrechenbarkeit_ein__oder_ausschalten", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Abrechenbarkeit von Zeiteinträgen ähnelt.
        /// </summary>
        public static string Abrechenbarkeit_von_Zeiteinträgen {
            get {
                return ResourceManager.GetString("Abrechenbarkeit_von_Zeiteinträgen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Achtung! Wenn Sie den Datentyp des Zusatzfeldes ändern, werden alle bisher in dem Zusatzfeld erfassten Daten gelöscht! ähnelt.
        /// </summary>
        public static string Achtung__Wenn_Sie_den_Datentyp_des_Zusatzfeldes_aendern__werden_alle_bisher_in_dem_Zusatzfeld_erfassten_Daten_geloescht_ {
            get {
                return ResourceManager.GetString("Achtung__Wenn_Sie_den_Datentyp_des_Zusatzfeldes_aendern__werden_alle_bisher_in_dem_Zusatzfeld_erfassten_Daten_geloescht_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Allgemein ähnelt.
        /// </summary>
        public static string Allgemein {
            get {
                return ResourceManager.GetString("Allgemein", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Allgemeine Einstellungen ähnelt.
        /// </summary>
        public static string Allgemeine_Einstellungen {
            get {
                return ResourceManager.GetString("Allgemeine_Einstellungen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Auswahlbox ähnelt.
        /// </summary>
        public static string Auswahlbox {
            get {
                return ResourceManager.GetString("Auswahlbox", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Auswahlmöglichkeiten ähnelt.
        /// </summary>
        public static string Auswahlmöglichkeiten {
            get {
                return ResourceManager.GetString("Auswahlmöglichkeiten", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Benutzerrechte ähnelt.
        /// </summary>
        public static string Benutzerrechte {
            get {
                return ResourceManager.GetString("Benutzerrechte", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Bezeichnung ähnelt.
        /// </summary>
        public static string Bezeichnung {
            get {
                return ResourceManager.GetString("Bezeichnung", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Bitte geben Sie ein Datum für den Buchungsschluss ein...  ähnelt.
        /// </summary>
        public static string Bitte_geben_Sie_ein_Datum_für_den_Buchungsschluss_ein_ {
            get {
                return ResourceManager.GetString("Bitte_geben_Sie_ein_Datum_für_den_Buchungsschluss_ein_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Bitte geben Sie ein gültiges Datum für den Buchungsschluss ein...  ähnelt.
        /// </summary>
        public static string Bitte_geben_Sie_ein_gültiges_Datum_für_den_Buchungsschluss_ein_ {
            get {
                return ResourceManager.GetString("Bitte_geben_Sie_ein_gültiges_Datum_für_den_Buchungsschluss_ein_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Bitte geben Sie einen regulären Ausdruck für die Validierung des Zusatzfeldes ein...  ähnelt.
        /// </summary>
        public static string Bitte_geben_Sie_einen_regulären_Ausdruck_für_die_Validierung_des_Zusatzfeldes_ein_ {
            get {
                return ResourceManager.GetString("Bitte_geben_Sie_einen_regulären_Ausdruck_für_die_Validierung_des_Zusatzfeldes_ein_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ähnelt: Brauchen Sie Hilfe beim Anpassen Ihres bestehenden Logos? &lt;br /&gt; Für eine Pauschale von 49 Euro (inkl. Mwst.) erstellen wir eine perfekt passende Bilddatei aus Ihrem Logo und binden diese in Ihren Auswertungen ein! .
        /// </summary>
        public static string Brauchen_Sie_Hilfe_beim_Anpassen_Ihres_bestehenden_Logos__br____Für_eine_Pauschale_von_49_Euro__inkl_Mwst___erstellen_wir_eine_perfekt_passende_Bilddatei_aus_Ihrem_Logo_und_binden_diese_in_Ihren_Auswertungen_ein__ {
            get {
                return ResourceManager.GetString("Brauchen_Sie_Hilfe_beim_Anpassen_Ihres_bestehenden_Logos__br____Für_eine_Pauschale_von_49_Euro__inkl_Mwst___erstellen_wir_eine_perfekt_passende_Bilddatei_aus_Ihrem_Logo_und_binden_diese_in_Ihren_Auswertungen_ein__", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Buchung von Arbeitspausen ähnelt.
        /// </summary>
        public static string Buchung_von_Arbeitspausen {
            get {
                return ResourceManager.GetString("Buchung_von_Arbeitspausen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Buchung von Arbeitspausen ein- oder ausschalten ähnelt.
        /// </summary>
        public static string Buchung_von_Arbeitspausen_ein__oder_ausschalten {
            get {
                return ResourceManager.GetString("Buchung_von_Arbeitspausen_ein__oder_ausschalten", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Buchungsschluss ähnelt.
        /// </summary>
        public static string Buchungsschluss {
            get {
                return ResourceManager.GetString("Buchungsschluss", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Buchungsschluss setzen ähnelt.
        /// </summary>
        public static string Buchungsschluss_setzen {
            get {
                return ResourceManager.GetString("Buchungsschluss_setzen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Wenn diese Option eingeschaltet ist, werden Ihre Mitarbeiter in der Lage sein, die zeitliche Fakturierbarkeit ihrer Zeiteinträge anzupassen. In Auswertungen kann die Fakturierbarkeit ggfs. für einzelne Zeiteinträge ausgewertet werden. ähnelt.
        /// </summary>
        public static string CompanyOptionsController_BillabilityEnabled_Description {
            get {
                return ResourceManager.GetString("CompanyOptionsController_BillabilityEnabled_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Abrechenbarkeit von Zeiteinträgen ist aktiv. ähnelt.
        /// </summary>
        public static string CompanyOptionsController_BillabilityEnabled_Title {
            get {
                return ResourceManager.GetString("CompanyOptionsController_BillabilityEnabled_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge für die Beschreibung bei ausgeschalteter Abrechenbarkeit.
        /// </summary>
        public static string CompanyOptionsController_BillabilityNotEnabled_Description {
            get {
                return ResourceManager.GetString("CompanyOptionsController_BillabilityNotEnabled_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge für den Titel bei ausgeschalteter Abrechenbarkeit.
        /// </summary>
        public static string CompanyOptionsController_BillabilityNotEnabled_Title {
            get {
                return ResourceManager.GetString("CompanyOptionsController_BillabilityNotEnabled_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Wenn diese Option eingeschaltet ist, können Ihre Mitarbeiter keinen Anteil von Arbeitspausen an einem Zeiteintrag erfassen. Alle Mitarbeiter können aber mehrere Zeiteinträge pro Tag erstellen. Mit dieser Einstellung kann auch abgestimmt werden, wie viele Zeiteinträge je Tätigkeit/Haupttätigkeit erstellt werden können. ähnelt.
        /// </summary>
        public static string CompanyOptionsController_InsertingBreaksAllowed_Description {
            get {
                return ResourceManager.GetString("CompanyOptionsController_InsertingBreaksAllowed_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Erfassung von Arbeitspausen ist eingeschaltet. ähnelt.
        /// </summary>
        public static string CompanyOptionsController_InsertingBreaksAllowed_Title {
            get {
                return ResourceManager.GetString("CompanyOptionsController_InsertingBreaksAllowed_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Wenn diese Option eingeschaltet ist, können Ihre Mitarbeiter Arbeitspausen innerhalb Ihrer Zeiteinträge erfassen. Alle Mitarbeiter können aber mehrere Zeiteinträge pro Tag erstellen. Mit dieser Einstellung kann auch abgestimmt werden, wie viele Zeiteinträge je Tätigkeit/Haupttätigkeit erstellt werden können. ähnelt.
        /// </summary>
        public static string CompanyOptionsController_InsertingBreaksNotAllowed_Description {
            get {
                return ResourceManager.GetString("CompanyOptionsController_InsertingBreaksNotAllowed_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Erfassung von Arbeitspausen ist ausgeschaltet. ähnelt.
        /// </summary>
        public static string CompanyOptionsController_InsertingBreaksNotAllowed_Title {
            get {
                return ResourceManager.GetString("CompanyOptionsController_InsertingBreaksNotAllowed_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Neue Projekte sind zunächst nur für den Nutzer sichtbar, der sie angelegt hat ähnelt.
        /// </summary>
        public static string CompanyOptionsController_ProjectsVisibility_All_Title {
            get {
                return ResourceManager.GetString("CompanyOptionsController_ProjectsVisibility_All_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Neue Projekte sind für alle Nutzer sichtbar, bis Sie explizit einzelnen Benutzern zugewiesen werden ähnelt.
        /// </summary>
        public static string CompanyOptionsController_ProjectsVisibility_Neue_Projekte_sind_für_alle_Nutzer_sichtbar_bis_sie_explizit_einzelnen_Benutzern_zugewiesen_werden {
            get {
                return ResourceManager.GetString("CompanyOptionsController_ProjectsVisibility_Neue_Projekte_sind_für_alle_Nutzer_sichtbar_bis_sie_explizit_einzelnen_Benutzern_zugewiesen_werden", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Neue Projekte sind nur für den Projektersteller sichtbar, bis sie explizit weiteren Benutzern zugewiesen werden ähnelt.
        /// </summary>
        public static string CompanyOptionsController_ProjectsVisibility_Neue_Projekte_sind_nur_für_den_Projektersteller_sichtbar_bis_sie_explizit_weiteren_Benutzern_zugewiesen_werden {
            get {
                return ResourceManager.GetString("CompanyOptionsController_ProjectsVisibility_Neue_Projekte_sind_nur_für_den_Projektersteller_sichtbar_bis_sie_explizit_weiteren_Benutzern_zugewiesen_werden", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Neue Projekte sind zunächst nur für den Nutzer sichtbar, der sie angelegt hat ähnelt.
        /// </summary>
        public static string CompanyOptionsController_ProjectsVisibility_OnlyCreator_Title {
            get {
                return ResourceManager.GetString("CompanyOptionsController_ProjectsVisibility_OnlyCreator_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Wenn die Tätigkeitsverwaltung eingeschaltet ist, müssen alle neuen Zeiteinträge explizit einer Tätigkeit zugeordnet werden. Sie haben dann die Möglichkeit Kundenspezifische Werte zu definieren, die dann im Zeiterfassungsdialog zur Verfügung stehen. ähnelt.
        /// </summary>
        public static string CompanyOptionsController_TasksAllowed_Description {
            get {
                return ResourceManager.GetString("CompanyOptionsController_TasksAllowed_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Tätigkeitenverwaltung ist eingeschaltet. ähnelt.
        /// </summary>
        public static string CompanyOptionsController_TasksAllowed_Title {
            get {
                return ResourceManager.GetString("CompanyOptionsController_TasksAllowed_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Wenn die Tätigkeitsverwaltung ausgeschaltet ist, müssen neue Zeiteinträge nicht zwingend einer vordefinierten Tätigkeit zugewiesen werden. Zeiteinträge liessen sich dann deutlich schneller und wenig bürokratisch erfassen. ähnelt.
        /// </summary>
        public static string CompanyOptionsController_TasksNotAllowed_Description {
            get {
                return ResourceManager.GetString("CompanyOptionsController_TasksNotAllowed_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Tätigkeitenverwaltung ist ausgeschaltet. ähnelt.
        /// </summary>
        public static string CompanyOptionsController_TasksNotAllowed_Title {
            get {
                return ResourceManager.GetString("CompanyOptionsController_TasksNotAllowed_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Datentyp ähnelt.
        /// </summary>
        public static string Datentyp {
            get {
                return ResourceManager.GetString("Datentyp", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Datum des Buchungsschlusses ähnelt.
        /// </summary>
        public static string Datum_des_Buchungsschlusses_ {
            get {
                return ResourceManager.GetString("Datum_des_Buchungsschlusses_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Der Buchungsschluss darf nicht in der Zukunft liegen. ähnelt.
        /// </summary>
        public static string Der_Buchungsschluss_darf_nicht_in_der_Zukunft_liegen_ {
            get {
                return ResourceManager.GetString("Der_Buchungsschluss_darf_nicht_in_der_Zukunft_liegen_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Deutsch und englisch ähnelt.
        /// </summary>
        public static string Deutsch_und_englisch {
            get {
                return ResourceManager.GetString("Deutsch_und_englisch", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Dezimalzeit / Industriestunden ähnelt.
        /// </summary>
        public static string Dezimalzeit___Industriestunden {
            get {
                return ResourceManager.GetString("Dezimalzeit___Industriestunden", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Die Auswahlmoeglichkeiten für die Auswahlbox duerfen insgesamt 350 Zeichen nicht ueberschreiten. ähnelt.
        /// </summary>
        public static string Die_Auswahlmoeglichkeiten_für_die_Auswahlbox_duerfen_insgesamt_350_Zeichen_nicht_ueberschreiten_ {
            get {
                return ResourceManager.GetString("Die_Auswahlmoeglichkeiten_für_die_Auswahlbox_duerfen_insgesamt_350_Zeichen_nicht_ueberschreiten_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Die Feldbezeichnung darf keine spitzen Klammern enthalten. ähnelt.
        /// </summary>
        public static string Die_Feldbezeichnung_darf_keine_spitzen_Klammern_enthalten_ {
            get {
                return ResourceManager.GetString("Die_Feldbezeichnung_darf_keine_spitzen_Klammern_enthalten_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Die Sprache der Webseite kann für jeden Benutzer angepasst werden. Auswertungen können in beiden Sprachen ausgegeben werden. ähnelt.
        /// </summary>
        public static string Die_Sprache_der_Webseite_kann_für_jeden_Benutzer_angepasst_werden__Auswertungen_können_in_beiden_Sprachen_ausgegeben_werden_ {
            get {
                return ResourceManager.GetString("Die_Sprache_der_Webseite_kann_für_jeden_Benutzer_angepasst_werden__Auswertungen_können_in_beiden_Sprachen_ausgegeben_werden_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ähnelt: Dies ist keine gültiger Regulärer Ausdruck. EvroTro versteht nur reguläre Ausdrücke, die .NET-Kompatibel sind!.
        /// </summary>
        public static string Dies_ist_keine_gültiger_Regulärer_Ausdruck__EvroTro_versteht_nur_reguläre_Ausdrücke__die__NET_Kompatibel_sind_ {
            get {
                return ResourceManager.GetString("Dies_ist_keine_gültiger_Regulärer_Ausdruck__EvroTro_versteht_nur_reguläre_Ausdrücke__die__NET_Kompatibel_sind_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Dieses Zusatzfeld soll aufsummiert werden ähnelt.
        /// </summary>
        public static string Dieses_Zusatzfeld_soll_aufsummiert_werden {
            get {
                return ResourceManager.GetString("Dieses_Zusatzfeld_soll_aufsummiert_werden", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Dieses Zusatzfeld soll immer ausgefüllt werden ähnelt.
        /// </summary>
        public static string Dieses_Zusatzfeld_soll_immer_ausgefüllt_werden {
            get {
                return ResourceManager.GetString("Dieses_Zusatzfeld_soll_immer_ausgefüllt_werden", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Dieses Zusatzfeld wird immer dann ausgefüllt, wenn Sie ein neues Projekt erstellen. ähnelt.
        /// </summary>
        public static string Dieses_Zusatzfeld_wird_immer_dann_ausgefüllt__wenn_Sie_ein_neues_Projekt_erstellen {
            get {
                return ResourceManager.GetString("Dieses_Zusatzfeld_wird_immer_dann_ausgefüllt__wenn_Sie_ein_neues_Projekt_erstellen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Dieses Zusatzfeld wird immer dann ausgefüllt, wenn Sie eine neue Tätigkeit erstellen. ähnelt.
        /// </summary>
        public static string Dieses_Zusatzfeld_wird_immer_dann_ausgefüllt__wenn_Sie_eine_neue_Tätigkeit_erstellen {
            get {
                return ResourceManager.GetString("Dieses_Zusatzfeld_wird_immer_dann_ausgefüllt__wenn_Sie_eine_neue_Tätigkeit_erstellen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Dieses Zusatzfeld wird immer dann ausgefüllt, wenn Sie einen neuen Kunden erstellen. ähnelt.
        /// </summary>
        public static string Dieses_Zusatzfeld_wird_immer_dann_ausgefüllt__wenn_Sie_einen_neuen_Kunden_erstellen {
            get {
                return ResourceManager.GetString("Dieses_Zusatzfeld_wird_immer_dann_ausgefüllt__wenn_Sie_einen_neuen_Kunden_erstellen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Dieses Zusatzfeld wird immer dann ausgefüllt, wenn Sie einen neuen Mitarbeiter hinzufügen. ähnelt.
        /// </summary>
        public static string Dieses_Zusatzfeld_wird_immer_dann_ausgefüllt__wenn_Sie_einen_neuen_Mitarbeiter_hinzufügen {
            get {
                return ResourceManager.GetString("Dieses_Zusatzfeld_wird_immer_dann_ausgefüllt__wenn_Sie_einen_neuen_Mitarbeiter_hinzufügen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Dieses Zusatzfeld wird von allen Mitarbeitern ausgefüllt, wenn diese einen neuen Zeiteintrag erstellen. ähnelt.
        /// </summary>
        public static string Dieses_Zusatzfeld_wird_von_allen_Mitarbeitern_ausgefüllt__wenn_diese_einen_neuen_Zeiteintrag_erstellen_ {
            get {
                return ResourceManager.GetString("Dieses_Zusatzfeld_wird_von_allen_Mitarbeitern_ausgefüllt__wenn_diese_einen_neuen_Zeiteintrag_erstellen_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Eingabe von Taetigkeiten ähnelt.
        /// </summary>
        public static string Eingabe_von_Taetigkeiten {
            get {
                return ResourceManager.GetString("Eingabe_von_Taetigkeiten", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Eingabemethode für Tätigkeiten aendern ähnelt.
        /// </summary>
        public static string Eingabemethode_für_Tätigkeiten_aendern {
            get {
                return ResourceManager.GetString("Eingabemethode_für_Tätigkeiten_aendern", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Einheit ähnelt.
        /// </summary>
        public static string Einheit {
            get {
                return ResourceManager.GetString("Einheit", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Entfernungseinheit aendern ähnelt.
        /// </summary>
        public static string Entfernungseinheit_aendern {
            get {
                return ResourceManager.GetString("Entfernungseinheit_aendern", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Fahrstrecke ähnelt.
        /// </summary>
        public static string Fahrstrecke {
            get {
                return ResourceManager.GetString("Fahrstrecke", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Feldbezeichnung ähnelt.
        /// </summary>
        public static string Feldbezeichnung {
            get {
                return ResourceManager.GetString("Feldbezeichnung", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Festes Datum ähnelt.
        /// </summary>
        public static string Festes_Datum {
            get {
                return ResourceManager.GetString("Festes_Datum", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Firmenlogo für Auswertungen ähnelt.
        /// </summary>
        public static string Firmenlogo_für_Auswertungen {
            get {
                return ResourceManager.GetString("Firmenlogo_für_Auswertungen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Firmenweite Einstellungen ähnelt.
        /// </summary>
        public static string Firmenweite_Einstellungen {
            get {
                return ResourceManager.GetString("Firmenweite_Einstellungen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Freier Text ähnelt.
        /// </summary>
        public static string Freier_Text {
            get {
                return ResourceManager.GetString("Freier_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Ganze Zahl ähnelt.
        /// </summary>
        public static string Ganze_Zahl {
            get {
                return ResourceManager.GetString("Ganze_Zahl", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Geben Sie mindestens 2 Zeichen ein (und bestätigen Sie mit der Return-Taste) ähnelt.
        /// </summary>
        public static string Geben_Sie_mindestens_2_Zeichen_ein__und_bestätigen_Sie_mit_der_Return_Taste_ {
            get {
                return ResourceManager.GetString("Geben_Sie_mindestens_2_Zeichen_ein__und_bestätigen_Sie_mit_der_Return_Taste_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Hier können Sie festlegen, welche Auswahlmöglichkeiten in der Auswahlbox zur Verfügung stehen sollen. Geben Sie die einzelnen Werte per Tastatur ein, und trennen Sie diese mit Kommas oder der Eingabe-Taste. ähnelt.
        /// </summary>
        public static string Hier_können_Sie_festlegen__welche_Auswahlmöglichkeiten_in_der_Auswahlbox_zur_Verfügung_stehen_sollen__Geben_Sie_die_einzelnen_Werte_per_Tastatur_ein_und_trennen_Sie_diese_mit_Kommas_oder_der_Eingabe_Taste_ {
            get {
                return ResourceManager.GetString("Hier_können_Sie_festlegen__welche_Auswahlmöglichkeiten_in_der_Auswahlbox_zur_Verfügung_stehen_sollen__Geben_Sie_die_einzelnen_Werte_per_Tastatur_ein_und_trennen_Sie_diese_mit_Kommas_oder_der_Eingabe_Taste_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Hilfe beim Erstellen der Logo Datei ähnelt.
        /// </summary>
        public static string Hilfe_beim_Erstellen_der_Logo_Datei {
            get {
                return ResourceManager.GetString("Hilfe_beim_Erstellen_der_Logo_Datei", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Ihr Bild wurde erfolgreich gespeichert und wird nun in Ihren Auswertungen erscheinen. ähnelt.
        /// </summary>
        public static string Ihr_Bild_wurde_erfolgreich_gespeichert_und_wird_nun_in_Ihren_Auswertungen_erscheinen_ {
            get {
                return ResourceManager.GetString("Ihr_Bild_wurde_erfolgreich_gespeichert_und_wird_nun_in_Ihren_Auswertungen_erscheinen_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Ihre Mitarbeiter können Zeiteinträge vor dem von Ihnen eingegeben Datum nicht nachträglich erfassen oder verändern.  ähnelt.
        /// </summary>
        public static string Ihre_Mitarbeiter_können_Zeiteinträge_vor_dem_von_Ihnen_eingegeben_Datum_nicht_nachträglich_erfassen_oder_verändern__ {
            get {
                return ResourceManager.GetString("Ihre_Mitarbeiter_können_Zeiteinträge_vor_dem_von_Ihnen_eingegeben_Datum_nicht_nachträglich_erfassen_oder_verändern__", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Ihre Mitarbeiter können Zeiteinträge vor der aktuellen Kalenderwoche nicht nachträglich erfassen oder verändern.  ähnelt.
        /// </summary>
        public static string Ihre_Mitarbeiter_können_Zeiteinträge_vor_der_aktuellen_Kalenderwoche_nicht_nachträglich_erfassen_oder_verändern_ {
            get {
                return ResourceManager.GetString("Ihre_Mitarbeiter_können_Zeiteinträge_vor_der_aktuellen_Kalenderwoche_nicht_nachträglich_erfassen_oder_verändern_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Ja / Nein ähnelt.
        /// </summary>
        public static string Ja___Nein {
            get {
                return ResourceManager.GetString("Ja___Nein", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Jetzt ein eigenes Logo hochladen... ähnelt.
        /// </summary>
        public static string Jetzt_ein_eigenes_Logo_hochladen {
            get {
                return ResourceManager.GetString("Jetzt_ein_eigenes_Logo_hochladen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Kein Buchungsschluss ähnelt.
        /// </summary>
        public static string Kein_Buchungsschluss {
            get {
                return ResourceManager.GetString("Kein_Buchungsschluss", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Keine der Auswahlmöglichkeiten darf länger als 50 Zeichen sein ähnelt.
        /// </summary>
        public static string Keine_der_Auswahlmöglichkeiten_darf_länger_als_50_Zeichen_sein_ {
            get {
                return ResourceManager.GetString("Keine_der_Auswahlmöglichkeiten_darf_länger_als_50_Zeichen_sein_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Kunden ähnelt.
        /// </summary>
        public static string Kunden {
            get {
                return ResourceManager.GetString("Kunden", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Logo hochladen ähnelt.
        /// </summary>
        public static string Logo_hochladen {
            get {
                return ResourceManager.GetString("Logo_hochladen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Materialkosten ähnelt.
        /// </summary>
        public static string Materialkosten {
            get {
                return ResourceManager.GetString("Materialkosten", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Mit EvroTro können Sie Auswertungen automatisch zeitgesteuert generieren und per Email sich selbst oder an beliebige andere Personen zusenden lassen. So sparen Sie Zeit, und stellen sicher, dass Auswertungen immer pünktlich erstellt werden! ähnelt.
        /// </summary>
        public static string Mit_EvroTro_können_Sie_Auswertungen_automatisch_zeitgesteuert_generieren_und_per_Email_sich_selbst_oder_an_beliebige_andere_Personen_zusenden_lassen__So_sparen_Sie_Zeit__und_stellen_sicher__dass_Auswertungen_immer_pünktlich_erstellt_werden_ {
            get {
                return ResourceManager.GetString("Mit_EvroTro_können_Sie_Auswertungen_automatisch_zeitgesteuert_generieren_und_per_Email_sich_selbst_oder_an_beliebige_andere_Personen_zusenden_lassen__So_sparen_Sie_Zeit__und_stellen_sicher__dass_Auswertungen_immer_pünktlich_erstellt_werden_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Mitarbeiter ähnelt.
        /// </summary>
        public static string Mitarbeiter {
            get {
                return ResourceManager.GetString("Mitarbeiter", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Neues Zusatzfeld für &quot;{0}&quot; hinzufügen ähnelt.
        /// </summary>
        public static string Neues_Zusatzfeld_für__0__hinzufügen {
            get {
                return ResourceManager.GetString("Neues_Zusatzfeld_für__0__hinzufügen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Nicht löschen ähnelt.
        /// </summary>
        public static string Nicht_löschen {
            get {
                return ResourceManager.GetString("Nicht_löschen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± EvroTro kann für diese Funktialität leider das Adobe Flash-Plugin verwenden. Bitte installieren und aktivieren Sie dieses einmalig im Browser unter http://get.adobe.com/de/flashplayer/ ähnelt.
        /// </summary>
        public static string no_flash_player_error_message {
            get {
                return ResourceManager.GetString("no_flash_player_error_message", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Projekte ähnelt.
        /// </summary>
        public static string Projekte {
            get {
                return ResourceManager.GetString("Projekte", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Reguläre Zeitangabe in Stunden:Minuten ähnelt.
        /// </summary>
        public static string Reguläre_Zeitangabe_in_Stunden_Minuten {
            get {
                return ResourceManager.GetString("Reguläre_Zeitangabe_in_Stunden_Minuten", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Regulärer Ausdruck ähnelt.
        /// </summary>
        public static string Regulärer_Ausdruck {
            get {
                return ResourceManager.GetString("Regulärer_Ausdruck", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Regulärer Ausdruck (für fortgeschrittene Benutzer) ähnelt.
        /// </summary>
        public static string Regulärer_Ausdruck__für_fortgeschrittene_Benutzer_ {
            get {
                return ResourceManager.GetString("Regulärer_Ausdruck__für_fortgeschrittene_Benutzer_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Spesen ähnelt.
        /// </summary>
        public static string Spesen {
            get {
                return ResourceManager.GetString("Spesen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Spracheinstellung ähnelt.
        /// </summary>
        public static string Spracheinstellung {
            get {
                return ResourceManager.GetString("Spracheinstellung", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Spracheinstellungen aendern ähnelt.
        /// </summary>
        public static string Spracheinstellungen_aendern {
            get {
                return ResourceManager.GetString("Spracheinstellungen_aendern", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Sprachen: ähnelt.
        /// </summary>
        public static string Sprachen_ {
            get {
                return ResourceManager.GetString("Sprachen_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Tätigkeitenverwaltung ähnelt.
        /// </summary>
        public static string Tätigkeitenverwaltung {
            get {
                return ResourceManager.GetString("Tätigkeitenverwaltung", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± TÄTIGKEITENVERWALTUNG EINGESCHALTET ähnelt.
        /// </summary>
        public static string Tätigkeitenverwaltung_eingeschaltet {
            get {
                return ResourceManager.GetString("Tätigkeitenverwaltung_eingeschaltet", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Upload a Logo ähnelt.
        /// </summary>
        public static string Upload_a_Logo {
            get {
                return ResourceManager.GetString("Upload_a_Logo", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Vorschau - So könnte Ihre Auswertung aussehen ähnelt.
        /// </summary>
        public static string Vorschau___So_könnte_Ihre_Auswertung_aussehen {
            get {
                return ResourceManager.GetString("Vorschau___So_könnte_Ihre_Auswertung_aussehen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Vorschau Ihres Logos ähnelt.
        /// </summary>
        public static string Vorschau_Ihres_Logos {
            get {
                return ResourceManager.GetString("Vorschau_Ihres_Logos", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Währung aendern ähnelt.
        /// </summary>
        public static string Waehrung_aendern {
            get {
                return ResourceManager.GetString("Waehrung_aendern", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Wöchentlich ähnelt.
        /// </summary>
        public static string Wöchentlich {
            get {
                return ResourceManager.GetString("Wöchentlich", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Zahl mit bis zu 2 Nachkommastellen ähnelt.
        /// </summary>
        public static string Zahl_mit_bis_zu_2_Nachkommastellen {
            get {
                return ResourceManager.GetString("Zahl_mit_bis_zu_2_Nachkommastellen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Zeitdarstellung aendern ähnelt.
        /// </summary>
        public static string Zeitdarstellung_aendern {
            get {
                return ResourceManager.GetString("Zeitdarstellung_aendern", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Zeitdarstellung in Auswertungen ähnelt.
        /// </summary>
        public static string Zeitdarstellung_in_Auswertungen {
            get {
                return ResourceManager.GetString("Zeitdarstellung_in_Auswertungen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Zusatzfeld &quot;{0}&quot; löschen ähnelt.
        /// </summary>
        public static string Zusatzfeld__0__löschen {
            get {
                return ResourceManager.GetString("Zusatzfeld__0__löschen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Zusatzfeld aendern ähnelt.
        /// </summary>
        public static string Zusatzfeld_aendern {
            get {
                return ResourceManager.GetString("Zusatzfeld_aendern", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Zusatzfeld erstellen ähnelt.
        /// </summary>
        public static string Zusatzfeld_erstellen {
            get {
                return ResourceManager.GetString("Zusatzfeld_erstellen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Zusatzfeld für &quot;{0}&quot; aendern ähnelt.
        /// </summary>
        public static string Zusatzfeld_für__0__aendern {
            get {
                return ResourceManager.GetString("Zusatzfeld_für__0__aendern", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Zusatzfeld löschen ähnelt.
        /// </summary>
        public static string Zusatzfeld_löschen {
            get {
                return ResourceManager.GetString("Zusatzfeld_löschen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Zusatzfeld und darin gesammelte Daten endgültig löschen ähnelt.
        /// </summary>
        public static string Zusatzfeld_und_darin_gesammelte_Daten_endgültig_löschen {
            get {
                return ResourceManager.GetString("Zusatzfeld_und_darin_gesammelte_Daten_endgültig_löschen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Zusatzfelder ähnelt.
        /// </summary>
        public static string Zusatzfelder {
            get {
                return ResourceManager.GetString("Zusatzfelder", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Zusatzfelder und Firmenweite Einstellungen ähnelt.
        /// </summary>
        public static string Zusatzfelder___Firmenweite_Einstellungen {
            get {
                return ResourceManager.GetString("Zusatzfelder___Firmenweite_Einstellungen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Zusatzfelder für Kunden ähnelt.
        /// </summary>
        public static string Zusatzfelder_für_Kunden {
            get {
                return ResourceManager.GetString("Zusatzfelder_für_Kunden", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Zusatzfelder für Mitarbeiter ähnelt.
        /// </summary>
        public static string Zusatzfelder_für_Mitarbeiter {
            get {
                return ResourceManager.GetString("Zusatzfelder_für_Mitarbeiter", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Zusatzfelder für Projekte ähnelt.
        /// </summary>
        public static string Zusatzfelder_für_Projekte {
            get {
                return ResourceManager.GetString("Zusatzfelder_für_Projekte", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Zusatzfelder für Tätigkeiten ähnelt.
        /// </summary>
        public static string Zusatzfelder_für_Tätigkeiten {
            get {
                return ResourceManager.GetString("Zusatzfelder_für_Tätigkeiten", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Zusatzfelder für Zeiteintraege ähnelt.
        /// </summary>
        public static string Zusatzfelder_für_Zeiteintraege {
            get {
                return ResourceManager.GetString("Zusatzfelder_für_Zeiteintraege", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Zuweisung von neuen Projekten ähnelt.
        /// </summary>
        public static string Zuweisung_von_neuen_Projekten {
            get {
                return ResourceManager.GetString("Zuweisung_von_neuen_Projekten", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ± Zuweisung von neuen Projekten festlegen ähnelt.
        /// </summary>
        public static string Zuweisung_von_neuen_Projekten_festlegen {
            get {
                return ResourceManager.GetString("Zuweisung_von_neuen_Projekten_festlegen", resourceCulture);
            }
        }
    }
}

namespace CommonAppBaseNetStandard.Localized {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Admin {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Admin() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CommonAppBaseNetStandard.Localized.Admin", typeof(Admin).Assembly);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;← Zur Verwaltungs-Hauptseite&quot; ähnelt.
        /// </summary>
        public static string ___Zur_Verwaltungs_Hauptseite {
            get {
                return ResourceManager.GetString("___Zur_Verwaltungs_Hauptseite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;▸ Zuweisungen von anderem Projekt kopieren&quot; ähnelt.
        /// </summary>
        public static string ___Zuweisungen_von_anderem_Projekt_kopieren {
            get {
                return ResourceManager.GetString("___Zuweisungen_von_anderem_Projekt_kopieren", resourceCulture);
            }
        }
        
        public static string __falls_Sie_erweiterte_Zugriffsrechte_benötigen_ {
            get {
                return ResourceManager.GetString("__falls_Sie_erweiterte_Zugriffsrechte_benötigen_", resourceCulture);
            }
        }
        
        public static string __um_Ihr_Benutzerkonto_wieder_aktivieren_zu_lassen_ {
            get {
                return ResourceManager.GetString("__um_Ihr_Benutzerkonto_wieder_aktivieren_zu_lassen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;0 aktiven Mitarbeitern&quot; ähnelt.
        /// </summary>
        public static string _0__aktiven_Mitarbeitern {
            get {
                return ResourceManager.GetString("_0__aktiven_Mitarbeitern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;„{0}“ ist der einzige Benutzer, dem das Das Projekt &quot;{1}&quot; zugewiesen ist. Da jedes Projekt mindestens einem Benutzer zugewiesen sein muss, können Sie die Zuweisung des Projektes &quot;{1}&quot; an „{0}“ nicht aufheben.&quot; ähnelt.
        /// </summary>
        public static string _0__ist_der_einzige_Benutzer__dem_das_Das_Projekt__1__zugewiesen_ist__Da_jedes_Projekt_mindestens_einem_Benutzer_zugewiesen_sein_muss__können_Sie_die_Zuweisung_des_Projektes__1__an__0__nicht_aufheben_ {
            get {
                return ResourceManager.GetString("_0__ist_der_einzige_Benutzer__dem_das_Das_Projekt__1__zugewiesen_ist__Da_jedes_Projekt_mindestens_einem_Benutzer_zugewiesen_sein_muss__können_Sie_die_Zuweisung_des_Projektes__1__an__0__nicht_aufheben_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;„{0}“ ist die einzige Tätigkeit, die dem Projekt „{1}“ zugewiesen ist. Da jedes Projekt mindestens einer Tätigkeit zugewiesen sein muss, können Sie die Zuweisung der Tätigkeit „{0}“ an das Projekte nicht aufheben.&quot; ähnelt.
        /// </summary>
        public static string _0__ist_die_einzige_Tätigkeit__die_dem_Projekt__1__zugewiesen_ist__Da_jedes_Projekt_mindestens_einer_Tätigkeit_zugewiesen_sein_muss__können_Sie_die_Zuweisung_der_Tätigkeit__0__an_das_Projekte_nicht_aufheben_ {
            get {
                return ResourceManager.GetString("_0__ist_die_einzige_Tätigkeit__die_dem_Projekt__1__zugewiesen_ist__Da_jedes_Projekt_mindestens_einer_Tätigkeit_zugewiesen_sein_muss__können_Sie_die_Zuweisung_der_Tätigkeit__0__an_das_Projekte_nicht_aufheben_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;{0} Mitarbeitern&quot; ähnelt.
        /// </summary>
        public static string _0__Mitarbeitern {
            get {
                return ResourceManager.GetString("_0__Mitarbeitern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Änderungen am Kunden &quot;&lt;a href=&apos;/customers#{0}&apos;&gt; {1}&lt;/a&gt;&quot; gespeichert.&quot; ähnelt.
        /// </summary>
        public static string _Auml_nderungen_am_Kunden___0___gespeichert_ {
            get {
                return ResourceManager.GetString("_Auml_nderungen_am_Kunden___0___gespeichert_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;(Sie können das Konto stattdessen deaktiveren).&quot; ähnelt.
        /// </summary>
        public static string _Sie_koennen_das_Konto_stattdessen_deaktiveren_ {
            get {
                return ResourceManager.GetString("_Sie_koennen_das_Konto_stattdessen_deaktiveren_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;(Sie könnten das Projekt stattdessen ablegen).&quot; ähnelt.
        /// </summary>
        public static string _Sie_koennten_das_Projekt_stattdessen_ablegen_ {
            get {
                return ResourceManager.GetString("_Sie_koennten_das_Projekt_stattdessen_ablegen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Sie könnten den Kunden stattdessen ablegen).&quot; ähnelt.
        /// </summary>
        public static string _Sie_könnten_den_Kunden_stattdessen_ablegen_ {
            get {
                return ResourceManager.GetString("_Sie_könnten_den_Kunden_stattdessen_ablegen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Sie könnten es stattdessen ablegen).&quot; ähnelt.
        /// </summary>
        public static string _Sie_könnten_es_stattdessen_ablegen_ {
            get {
                return ResourceManager.GetString("_Sie_könnten_es_stattdessen_ablegen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;abgelegt&quot; ähnelt.
        /// </summary>
        public static string abgelegt {
            get {
                return ResourceManager.GetString("abgelegt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Abgelegte Kunden&quot; ähnelt.
        /// </summary>
        public static string Abgelegte_Kunden {
            get {
                return ResourceManager.GetString("Abgelegte_Kunden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Abgelegte Projekte&quot; ähnelt.
        /// </summary>
        public static string Abgelegte_Projekte {
            get {
                return ResourceManager.GetString("Abgelegte_Projekte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Abgelegte Tätigkeiten&quot; ähnelt.
        /// </summary>
        public static string Abgelegte_Taetigkeiten {
            get {
                return ResourceManager.GetString("Abgelegte_Taetigkeiten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Ablegen&quot; ähnelt.
        /// </summary>
        public static string Ablegen {
            get {
                return ResourceManager.GetString("Ablegen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Abrechenbar&quot; ähnelt.
        /// </summary>
        public static string Abrechenbar {
            get {
                return ResourceManager.GetString("Abrechenbar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Abteilung&quot; ähnelt.
        /// </summary>
        public static string Abteilung {
            get {
                return ResourceManager.GetString("Abteilung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Abteilungsname fehlt&quot; ähnelt.
        /// </summary>
        public static string Abteilungsname_fehlt {
            get {
                return ResourceManager.GetString("Abteilungsname_fehlt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Addresse fehlt&quot; ähnelt.
        /// </summary>
        public static string Addresse_fehlt {
            get {
                return ResourceManager.GetString("Addresse_fehlt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Administratoren&quot; ähnelt.
        /// </summary>
        public static string Administratoren {
            get {
                return ResourceManager.GetString("Administratoren", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Aenderungen am Benutzerkonto für &quot;&lt;a href=&apos;/employees#{0}&apos;&gt; {1}&lt;/a&gt;&quot; gespeichert.&quot; ähnelt.
        /// </summary>
        public static string Aenderungen_am_Benutzerkonto_für__0__gespeichert_ {
            get {
                return ResourceManager.GetString("Aenderungen_am_Benutzerkonto_für__0__gespeichert_", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Änderungen am Projekt &quot;&lt;a href=&apos;/projects#{0}&apos;&gt; {1}&lt;/a&gt;&quot; gespeichert.&quot; ähnelt.
        /// </summary>
        public static string Aenderungen_an_Projekt__0__gespeichert {
            get {
                return ResourceManager.GetString("Aenderungen_an_Projekt__0__gespeichert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Änderungen an der Tätigkeit &quot;&lt;a href=&apos;/activities#{0}&apos;&gt; {1}&lt;/a&gt;&quot; gespeichert.&quot; ähnelt.
        /// </summary>
        public static string Aenderungen_an_Tätigkeit___0___gespeichert_ {
            get {
                return ResourceManager.GetString("Aenderungen_an_Tätigkeit___0___gespeichert_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Änderungen gespeichert.&quot; ähnelt.
        /// </summary>
        public static string Aenderungen_gespeichert_ {
            get {
                return ResourceManager.GetString("Aenderungen_gespeichert_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Änderungen speichern&quot; ähnelt.
        /// </summary>
        public static string Aenderungen_speichern {
            get {
                return ResourceManager.GetString("Aenderungen_speichern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Aktionen&quot; ähnelt.
        /// </summary>
        public static string Aktionen {
            get {
                return ResourceManager.GetString("Aktionen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Aktive Kunden&quot; ähnelt.
        /// </summary>
        public static string Aktive_Kunden {
            get {
                return ResourceManager.GetString("Aktive_Kunden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Aktive Mitarbeiter&quot; ähnelt.
        /// </summary>
        public static string Aktive_Mitarbeiter {
            get {
                return ResourceManager.GetString("Aktive_Mitarbeiter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Aktive Projekte&quot; ähnelt.
        /// </summary>
        public static string Aktive_Projekte {
            get {
                return ResourceManager.GetString("Aktive_Projekte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Aktive Tätigkeiten&quot; ähnelt.
        /// </summary>
        public static string Aktive_Taetigkeiten {
            get {
                return ResourceManager.GetString("Aktive_Taetigkeiten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;alle&quot; ähnelt.
        /// </summary>
        public static string alle {
            get {
                return ResourceManager.GetString("alle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;alle Mitarbeiter&quot; ähnelt.
        /// </summary>
        public static string alle_Mitarbeiter {
            get {
                return ResourceManager.GetString("alle_Mitarbeiter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;alle Projekte&quot; ähnelt.
        /// </summary>
        public static string alle_Projekte {
            get {
                return ResourceManager.GetString("alle_Projekte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;alle Tätigkeiten&quot; ähnelt.
        /// </summary>
        public static string alle_Taetigkeiten {
            get {
                return ResourceManager.GetString("alle_Taetigkeiten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;allen Mitarbeitern&quot; ähnelt.
        /// </summary>
        public static string allen_Mitarbeitern {
            get {
                return ResourceManager.GetString("allen_Mitarbeitern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Als dieser Mitarbeiter einloggen&quot; ähnelt.
        /// </summary>
        public static string Als_dieser_Mitarbeiter_einloggen {
            get {
                return ResourceManager.GetString("Als_dieser_Mitarbeiter_einloggen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Anrede&quot; ähnelt.
        /// </summary>
        public static string Anrede_ {
            get {
                return ResourceManager.GetString("Anrede_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Ansprechpartner des Kunden einfügen&quot; ähnelt.
        /// </summary>
        public static string Ansprechpartner_des_Kunden_einfügen {
            get {
                return ResourceManager.GetString("Ansprechpartner_des_Kunden_einfügen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;API-Schlüssel&quot; ähnelt.
        /// </summary>
        public static string API_Schlüssel {
            get {
                return ResourceManager.GetString("API_Schlüssel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Arbeits-&lt;br/&gt;Zeit&quot; ähnelt.
        /// </summary>
        public static string Arbeits__br___zeit {
            get {
                return ResourceManager.GetString("Arbeits__br___zeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Arbeitszeit&quot; ähnelt.
        /// </summary>
        public static string Arbeitszeit {
            get {
                return ResourceManager.GetString("Arbeitszeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Aufsummierten Stundenzettel ansehen&quot; ähnelt.
        /// </summary>
        public static string Aufsummierten_Stundenzettel_ansehen {
            get {
                return ResourceManager.GetString("Aufsummierten_Stundenzettel_ansehen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Auswählen&quot; ähnelt.
        /// </summary>
        public static string Auswaehlen {
            get {
                return ResourceManager.GetString("Auswaehlen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Auswertung ansehen&quot; ähnelt.
        /// </summary>
        public static string Auswertung_ansehen {
            get {
                return ResourceManager.GetString("Auswertung_ansehen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Bankleitzahl&quot; ähnelt.
        /// </summary>
        public static string Bankleitzahl {
            get {
                return ResourceManager.GetString("Bankleitzahl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Bankleitzahl ungültig&quot; ähnelt.
        /// </summary>
        public static string Bankleitzahl_ungültig {
            get {
                return ResourceManager.GetString("Bankleitzahl_ungültig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Bankname ist zu lang.&quot; ähnelt.
        /// </summary>
        public static string Bankname_ist_zu_lang {
            get {
                return ResourceManager.GetString("Bankname_ist_zu_lang", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Bearbeiten&quot; ähnelt.
        /// </summary>
        public static string Bearbeiten {
            get {
                return ResourceManager.GetString("Bearbeiten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Bei Zahlung per Lastschrift muß dieses Feld ausgefüllt werden.&quot; ähnelt.
        /// </summary>
        public static string Bei_Zahlung_per_Lastschrift_muß_dieses_Feld_ausgefuellt_werden_ {
            get {
                return ResourceManager.GetString("Bei_Zahlung_per_Lastschrift_muß_dieses_Feld_ausgefuellt_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Bei Zahlung per Lastschrift müssen Kontoinhaber, Kontonummer, Bankname und Bankleitzahl angegeben sein.&quot; ähnelt.
        /// </summary>
        public static string Bei_Zahlung_per_Lastschrift_müssen_Kontoinhaber__Kontonummer__Bankname_und_Bankleitzahl_angegeben_sein_ {
            get {
                return ResourceManager.GetString("Bei_Zahlung_per_Lastschrift_müssen_Kontoinhaber__Kontonummer__Bankname_und_Bankleitzahl_angegeben_sein_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Bei Zahlung per Lastschrift müssen Sie uns eine Einzugsermächtigung erteilen.&quot; ähnelt.
        /// </summary>
        public static string Bei_Zahlung_per_Lastschrift_müssen_Sie_uns_eine_Einzugsermächtigung_erteilen_ {
            get {
                return ResourceManager.GetString("Bei_Zahlung_per_Lastschrift_müssen_Sie_uns_eine_Einzugsermächtigung_erteilen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Bei Zahlung per Paypal muss ein gültiges Paypalkonto angegeben sein.&quot; ähnelt.
        /// </summary>
        public static string Bei_Zahlung_per_Paypal_muss_ein_gültiges_Paypalkonto_angegeben_sein_ {
            get {
                return ResourceManager.GetString("Bei_Zahlung_per_Paypal_muss_ein_gültiges_Paypalkonto_angegeben_sein_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Beispiel: &quot;Projektmeeting&quot;&quot; ähnelt.
        /// </summary>
        public static string Beispiel___Projektmeeting_ {
            get {
                return ResourceManager.GetString("Beispiel___Projektmeeting_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Beispiel: „Schloß Neuschwanstein neu streichen&quot;&quot; ähnelt.
        /// </summary>
        public static string Beispiel___Schloß_Neuschwanstein_neu_streichen_ {
            get {
                return ResourceManager.GetString("Beispiel___Schloß_Neuschwanstein_neu_streichen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Benutzeraccount „{0}“ wurde gelöscht.&quot; ähnelt.
        /// </summary>
        public static string Benutzeraccount___0___gelöscht_ {
            get {
                return ResourceManager.GetString("Benutzeraccount___0___gelöscht_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Benutzerdaten konnten nicht gespeichert werden.&quot; ähnelt.
        /// </summary>
        public static string Benutzerdaten_konnten_nicht_gespeichert_werden_ {
            get {
                return ResourceManager.GetString("Benutzerdaten_konnten_nicht_gespeichert_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Benutzerrechte&quot; ähnelt.
        /// </summary>
        public static string Benutzerrechte {
            get {
                return ResourceManager.GetString("Benutzerrechte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Benutzerzugang deaktiviert&quot; ähnelt.
        /// </summary>
        public static string Benutzerzugang_deaktiviert {
            get {
                return ResourceManager.GetString("Benutzerzugang_deaktiviert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Bitte geben Sie eine Bezeichnung ein.&quot; ähnelt.
        /// </summary>
        public static string Bitte_geben_Sie_eine_Bezeichnung_ein_ {
            get {
                return ResourceManager.GetString("Bitte_geben_Sie_eine_Bezeichnung_ein_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Bitte geben Sie eine Tätigkeitsbeschreibung ein.&quot; ähnelt.
        /// </summary>
        public static string Bitte_geben_Sie_eine_Taetigkeitsbeschreibung_ein_ {
            get {
                return ResourceManager.GetString("Bitte_geben_Sie_eine_Taetigkeitsbeschreibung_ein_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Bitte geben Sie einen Kundennamen ein.&quot; ähnelt.
        /// </summary>
        public static string Bitte_geben_Sie_einen_Kundennamen_ein_ {
            get {
                return ResourceManager.GetString("Bitte_geben_Sie_einen_Kundennamen_ein_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Bitte geben Sie einen Projektnamen ein.&quot; ähnelt.
        /// </summary>
        public static string Bitte_geben_Sie_einen_Projektnamen_ein_ {
            get {
                return ResourceManager.GetString("Bitte_geben_Sie_einen_Projektnamen_ein_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Bitte waehlen Sie, auf welche Projekte die Taetigkeit &quot;{0}&quot; gebucht werden sollte:&quot; ähnelt.
        /// </summary>
        public static string Bitte_waehlen_Sie__auf_welche_Projekte_die_Taetigkeit___0___gebucht_werden_sollte_ {
            get {
                return ResourceManager.GetString("Bitte_waehlen_Sie__auf_welche_Projekte_die_Taetigkeit___0___gebucht_werden_sollte_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Bitte waehlen Sie, welche Projekte &quot;{0}&quot; sehen und Zeiten dafür erfassen sollte:&quot; ähnelt.
        /// </summary>
        public static string Bitte_waehlen_Sie__welche_Projekte__0__sehen_und_Zeiten_dafür_erfassen_sollte_ {
            get {
                return ResourceManager.GetString("Bitte_waehlen_Sie__welche_Projekte__0__sehen_und_Zeiten_dafür_erfassen_sollte_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Bitte waehlen Sie aus, welche Taetigkeiten dem Projekt &quot;{0}&quot; zugewiesen sein sollen.&quot; ähnelt.
        /// </summary>
        public static string Bitte_waehlen_Sie_aus__welche_Taetigkeiten_dem_Projekt__0__zugewiesen_sein_sollen {
            get {
                return ResourceManager.GetString("Bitte_waehlen_Sie_aus__welche_Taetigkeiten_dem_Projekt__0__zugewiesen_sein_sollen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Bitte waehlen Sie ein Land aus.&quot; ähnelt.
        /// </summary>
        public static string Bitte_waehlen_Sie_ein_Land_aus_ {
            get {
                return ResourceManager.GetString("Bitte_waehlen_Sie_ein_Land_aus_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Bitte waehlen Sie ein Projekt aus ...&quot; ähnelt.
        /// </summary>
        public static string Bitte_waehlen_Sie_ein_Projekt {
            get {
                return ResourceManager.GetString("Bitte_waehlen_Sie_ein_Projekt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Bitte waehlen Sie eine Währung aus.&quot; ähnelt.
        /// </summary>
        public static string Bitte_waehlen_Sie_eine_Währung_aus_ {
            get {
                return ResourceManager.GetString("Bitte_waehlen_Sie_eine_Währung_aus_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Bitte waehlen Sie mindestens einen Mitarbeiter aus.&quot; ähnelt.
        /// </summary>
        public static string Bitte_waehlen_Sie_mindestens_einen_Mitarbeiter_aus_ {
            get {
                return ResourceManager.GetString("Bitte_waehlen_Sie_mindestens_einen_Mitarbeiter_aus_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Bitte wählen Sie, welche Mitarbeiter das Projekt &quot;{0}&quot; sehen und Zeiten dafür erfassen sollen:&quot; ähnelt.
        /// </summary>
        public static string Bitte_wählen_Sie__welche_Mitarbeiter_das_Projekt__0__sehen_und_Zeiten_dafür_erfassen_sollen_ {
            get {
                return ResourceManager.GetString("Bitte_wählen_Sie__welche_Mitarbeiter_das_Projekt__0__sehen_und_Zeiten_dafür_erfassen_sollen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Bundesland &quot; ähnelt.
        /// </summary>
        public static string Bundesland_ {
            get {
                return ResourceManager.GetString("Bundesland_", resourceCulture);
            }
        }
        
        public static string COPY_PROJECT_USER_ASSIGNMENTS {
            get {
                return ResourceManager.GetString("COPY_PROJECT_USER_ASSIGNMENTS", resourceCulture);
            }
        }
        
        public static string COPY_USER_PROJECT_ASSIGNMENTS {
            get {
                return ResourceManager.GetString("COPY_USER_PROJECT_ASSIGNMENTS", resourceCulture);
            }
        }
        
        public static string CREATE_NEW_DEPARTMENT {
            get {
                return ResourceManager.GetString("CREATE_NEW_DEPARTMENT", resourceCulture);
            }
        }

        public static string CREATE_NEW_PROJECT {
            get {
                return ResourceManager.GetString("CREATE_NEW_PROJECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Das Bild muss eine Breite von genau 650 Pixel haben.&quot; ähnelt.
        /// </summary>
        public static string Das_Bild_muss_eine_Breite_von_genau_650_Pixel_haben_ {
            get {
                return ResourceManager.GetString("Das_Bild_muss_eine_Breite_von_genau_650_Pixel_haben_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Das Bild muss eine Höhe von genau 100 Pixel haben.&quot; ähnelt.
        /// </summary>
        public static string Das_Bild_muss_eine_Hoehe_von_genau_100_Pixel_haben_ {
            get {
                return ResourceManager.GetString("Das_Bild_muss_eine_Hoehe_von_genau_100_Pixel_haben_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Das Projekt „{0}“ kann nicht geloescht werden, da ihm schon Zeiteinträge zugewiesen sind. (Status {1})&quot; ähnelt.
        /// </summary>
        public static string Das_Projekt___0___kann_nicht_geloescht_werden__da_ihm_schon_Zeiteinträge_zugewiesen_sind__1_ {
            get {
                return ResourceManager.GetString("Das_Projekt___0___kann_nicht_geloescht_werden__da_ihm_schon_Zeiteinträge_zugewiesen_sind__1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Das Projekt konnte nicht gespeichert werden.&quot; ähnelt.
        /// </summary>
        public static string Das_Projekt_konnte_nicht_gespeichert_werden_ {
            get {
                return ResourceManager.GetString("Das_Projekt_konnte_nicht_gespeichert_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Daten konnten nicht gespeichert werden.&quot; ähnelt.
        /// </summary>
        public static string Daten_konnten_nicht_gespeichert_werden_ {
            get {
                return ResourceManager.GetString("Daten_konnten_nicht_gespeichert_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;deaktivieren&quot; ähnelt.
        /// </summary>
        public static string deaktivieren {
            get {
                return ResourceManager.GetString("deaktivieren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;deaktiviert&quot; ähnelt.
        /// </summary>
        public static string deaktiviert {
            get {
                return ResourceManager.GetString("deaktiviert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Deaktivierte Mitarbeiter&quot; ähnelt.
        /// </summary>
        public static string Deaktivierte_Mitarbeiter {
            get {
                return ResourceManager.GetString("Deaktivierte_Mitarbeiter", resourceCulture);
            }
        }
        
        public static string DEPARTMENT_NAME_ALREADY_EXISTS {
            get {
                return ResourceManager.GetString("DEPARTMENT_NAME_ALREADY_EXISTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Der Abteilungsname muss 2 bis 50 Zeichen lang sein.&quot; ähnelt.
        /// </summary>
        public static string Der_Abteilungsname_muss_2_bis_50_Zeichen_lang_sein_ {
            get {
                return ResourceManager.GetString("Der_Abteilungsname_muss_2_bis_50_Zeichen_lang_sein_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Der Kommentar muss kleiner als 1500 Zeichen sein.&quot; ähnelt.
        /// </summary>
        public static string Der_Kommentar_muss_kleiner_als_1500_Zeichen_sein_ {
            get {
                return ResourceManager.GetString("Der_Kommentar_muss_kleiner_als_1500_Zeichen_sein_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Der Kundenname darf keine spitzen Klammern „&lt;“ oder „&gt;“ enthalten.&quot; ähnelt.
        /// </summary>
        public static string Der_Kundenname_darf_keine_spitzen_Klammern_enthalten_ {
            get {
                return ResourceManager.GetString("Der_Kundenname_darf_keine_spitzen_Klammern_enthalten_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Der Kundenname muss 1 bis 50 Zeichen lang sein.&quot; ähnelt.
        /// </summary>
        public static string Der_Kundenname_muss_1_bis_50_Zeichen_lang_sein_ {
            get {
                return ResourceManager.GetString("Der_Kundenname_muss_1_bis_50_Zeichen_lang_sein_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Der Projektname darf keine spitzen Klammern „&lt;“ oder „&gt;“ enthalten.&quot; ähnelt.
        /// </summary>
        public static string Der_Projektname_darf_keine_spitzen_Klammern_enthalten_ {
            get {
                return ResourceManager.GetString("Der_Projektname_darf_keine_spitzen_Klammern_enthalten_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Der Projektname muss 2 bis 50 Zeichen lang sein.&quot; ähnelt.
        /// </summary>
        public static string Der_Projektname_muss_2_bis_50_Zeichen_lang_sein_ {
            get {
                return ResourceManager.GetString("Der_Projektname_muss_2_bis_50_Zeichen_lang_sein_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Detaillierten Stundenzettel ansehen&quot; ähnelt.
        /// </summary>
        public static string Detaillierten_Stundenzettel_ansehen {
            get {
                return ResourceManager.GetString("Detaillierten_Stundenzettel_ansehen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Die folgenden Mitarbeiter sind bei EvroTro als Administratoren für Ihr Firmenkonto eingetragen:&quot; ähnelt.
        /// </summary>
        public static string Die_folgenden_Mitarbeiter_sind_bei_EvroTro_als_Administratoren_für_Ihr_Firmenkonto_eingetragen_ {
            get {
                return ResourceManager.GetString("Die_folgenden_Mitarbeiter_sind_bei_EvroTro_als_Administratoren_für_Ihr_Firmenkonto_eingetragen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Die folgenden Zeiteinträge konnten aufgrund von Synchronisationsfehler nicht synchronisiert werden:&quot; ähnelt.
        /// </summary>
        public static string Die_folgenden_Zeiteinträge_konnten_aufgrund_von_Synchronisationsfehler_nicht_synchronisiert_werden_ {
            get {
                return ResourceManager.GetString("Die_folgenden_Zeiteinträge_konnten_aufgrund_von_Synchronisationsfehler_nicht_synchronisiert_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Die Taetigkeit „{0}“ darf nicht auf das Projekt „{1}“ gebucht werden.&quot; ähnelt.
        /// </summary>
        public static string Die_Taetigkeit___0___darf_nicht_auf_das_Projekt___1___gebucht_werden_ {
            get {
                return ResourceManager.GetString("Die_Taetigkeit___0___darf_nicht_auf_das_Projekt___1___gebucht_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Die Taetigkeit muss 1 bis 50 Zeichen lang sein.&quot; ähnelt.
        /// </summary>
        public static string Die_Taetigkeit_muss_1_bis_50_Zeichen_lang_sein_ {
            get {
                return ResourceManager.GetString("Die_Taetigkeit_muss_1_bis_50_Zeichen_lang_sein_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Die Taetigkeitsbeschreibung darf keine spitzen klammern „&lt;“ oder „&gt;“ enthalten.&quot; ähnelt.
        /// </summary>
        public static string Die_Taetigkeitsbeschreibung_darf_keine_spitzen_klammern_enthalten_ {
            get {
                return ResourceManager.GetString("Die_Taetigkeitsbeschreibung_darf_keine_spitzen_klammern_enthalten_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Die Zugangsdaten wurden erneut versandt.&quot; ähnelt.
        /// </summary>
        public static string Die_Zugangsdaten_wurden_erneut_versandt_ {
            get {
                return ResourceManager.GetString("Die_Zugangsdaten_wurden_erneut_versandt_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Die Zugangsdaten wurden Ihnen per Email an {0} zugesandt.&quot; ähnelt.
        /// </summary>
        public static string Die_Zugangsdaten_wurden_Ihnen_per_Email_an__0__zugesandt_ {
            get {
                return ResourceManager.GetString("Die_Zugangsdaten_wurden_Ihnen_per_Email_an__0__zugesandt_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Diese App wurde bereits sehr mehr als {0} Tagen nicht mehr mit der EvroTro Webseite synchronisiert. Bis zu einer erfolgreichen Synchronisation kann daher kein weiterer Zeiteintrag erstellt werden.&quot; ähnelt.
        /// </summary>
        public static string Diese_App_wurde_bereits_sehr_mehr_als__0__Tagen_nicht_mehr_mit_der_EvroTro_Webseite_synchronisiert__Bis_zu_einer_erfolgreichen_Synchronisation_kann_daher_kein_weiterer_Zeiteintrag_erstellt_werden_ {
            get {
                return ResourceManager.GetString("Diese_App_wurde_bereits_sehr_mehr_als__0__Tagen_nicht_mehr_mit_der_EvroTro_Webseite_synchronisiert__Bis_zu_einer_erfolgreichen_Synchronisation_kann_daher_kein_weiterer_Zeiteintrag_erstellt_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Diese Login Seite ist bereits einer anderen Firma zugewiesen&quot; ähnelt.
        /// </summary>
        public static string Diese_Login_Seite_ist_bereits_einer_anderen_Firma_zugewiesen {
            get {
                return ResourceManager.GetString("Diese_Login_Seite_ist_bereits_einer_anderen_Firma_zugewiesen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Diese Taetigkeit existiert bereits.&quot; ähnelt.
        /// </summary>
        public static string Diese_Taetigkeit_existiert_bereits_ {
            get {
                return ResourceManager.GetString("Diese_Taetigkeit_existiert_bereits_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Diese Taetigkeit kann nicht geloescht werden, da mit ihr bereits Zeiteinträge erstellt wurden. (Status {0})&quot; ähnelt.
        /// </summary>
        public static string Diese_Taetigkeit_kann_nicht_geloescht_werden__da_mit_ihr_bereits_Zeiteinträge_erstellt_wurden_ {
            get {
                return ResourceManager.GetString("Diese_Taetigkeit_kann_nicht_geloescht_werden__da_mit_ihr_bereits_Zeiteinträge_erstellt_wurden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Dieser Kunde kann nicht gelöscht werden, da ihm bereits Projekte zugewiesen wurden.&quot; ähnelt.
        /// </summary>
        public static string Dieser_Kunde_kann_nicht_gelöscht_werden__da_ihm_bereits_Projekte_zugewiesen_wurden_ {
            get {
                return ResourceManager.GetString("Dieser_Kunde_kann_nicht_gelöscht_werden__da_ihm_bereits_Projekte_zugewiesen_wurden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Dieses Benutzerkonto aus abrechnungstechnischen Gründen nicht mehr gelöscht werden.&quot; ähnelt.
        /// </summary>
        public static string Dieses_Benutzerkonto_aus_abrechnungstechnischen_Gründen_nicht_mehr_gelöscht_werden__ {
            get {
                return ResourceManager.GetString("Dieses_Benutzerkonto_aus_abrechnungstechnischen_Gründen_nicht_mehr_gelöscht_werden__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Dieses Benutzerkonto kann nicht gelöscht werden, da mit dem Konto bereits Zeinträge angelegt wurden.&quot; ähnelt.
        /// </summary>
        public static string Dieses_Benutzerkonto_kann_nicht_gelöscht_werden__da_mit_dem_Konto_bereits_Zeinträge_angelegt_wurden_ {
            get {
                return ResourceManager.GetString("Dieses_Benutzerkonto_kann_nicht_gelöscht_werden__da_mit_dem_Konto_bereits_Zeinträge_angelegt_wurden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;E-Mail Adresse &quot; ähnelt.
        /// </summary>
        public static string E_Mail_Adresse_ {
            get {
                return ResourceManager.GetString("E_Mail_Adresse_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;einem aktiven Mitarbeiter&quot; ähnelt.
        /// </summary>
        public static string einem_aktiven_Mitarbeiter {
            get {
                return ResourceManager.GetString("einem_aktiven_Mitarbeiter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;einem Mitarbeiter &quot; ähnelt.
        /// </summary>
        public static string einem_Mitarbeiter_ {
            get {
                return ResourceManager.GetString("einem_Mitarbeiter_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Email fehlt.&quot; ähnelt.
        /// </summary>
        public static string Email_fehlt {
            get {
                return ResourceManager.GetString("Email_fehlt", resourceCulture);
            }
        }
        
        public static string EmailUniqueAttribute_EmailUniqueAttribute_Es_gibt_bereits_einen_anderen_Benutzer_mit_der_gleichen_Emailadresse_ {
            get {
                return ResourceManager.GetString("EmailUniqueAttribute_EmailUniqueAttribute_Es_gibt_bereits_einen_anderen_Benutzer_mit_der_gleichen" +
                        "_Emailadresse_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Es existiert bereits einer Taetigkeit mit der gleichen Beschreibung.&quot; ähnelt.
        /// </summary>
        public static string Es_existiert_bereits_eine_Taetigkeit_mit_der_gleichen_Beschreibung {
            get {
                return ResourceManager.GetString("Es_existiert_bereits_eine_Taetigkeit_mit_der_gleichen_Beschreibung", resourceCulture);
            }
        }
        
        public static string Es_gibt_bereits_ein_Projekt_mit_dem_gleichen_Namen {
            get {
                return ResourceManager.GetString("Es_gibt_bereits_ein_Projekt_mit_dem_gleichen_Namen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Es gibt bereits einen anderen Mitarbeiter mit der gleichen PIN.&quot; ähnelt.
        /// </summary>
        public static string Es_gibt_bereits_einen_anderen_Mitarbeiter_mit_der_gleichen_PIN {
            get {
                return ResourceManager.GetString("Es_gibt_bereits_einen_anderen_Mitarbeiter_mit_der_gleichen_PIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Es gibt bereits einen Kunden mit dem gleichen Namen.&quot; ähnelt.
        /// </summary>
        public static string Es_gibt_bereits_einen_Kunden_mit_dem_gleichen_Namen_ {
            get {
                return ResourceManager.GetString("Es_gibt_bereits_einen_Kunden_mit_dem_gleichen_Namen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Firmendaten&quot; ähnelt.
        /// </summary>
        public static string Firmendaten {
            get {
                return ResourceManager.GetString("Firmendaten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Firmendaten bearbeiten&quot; ähnelt.
        /// </summary>
        public static string Firmendaten_bearbeiten {
            get {
                return ResourceManager.GetString("Firmendaten_bearbeiten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Firmenname &quot; ähnelt.
        /// </summary>
        public static string Firmenname_ {
            get {
                return ResourceManager.GetString("Firmenname_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Firmenname fehlt.&quot; ähnelt.
        /// </summary>
        public static string Firmenname_fehlt {
            get {
                return ResourceManager.GetString("Firmenname_fehlt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Firmenname ist zu lang.&quot; ähnelt.
        /// </summary>
        public static string Firmenname_ist_zu_lang {
            get {
                return ResourceManager.GetString("Firmenname_ist_zu_lang", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Firmenweite Einstellungen&quot; ähnelt.
        /// </summary>
        public static string Firmenweite_Einstellungen {
            get {
                return ResourceManager.GetString("Firmenweite_Einstellungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Geplanter &lt;br/&gt;Stundenrahmen&quot; ähnelt.
        /// </summary>
        public static string Geplanter_Stundenrahmen {
            get {
                return ResourceManager.GetString("Geplanter_Stundenrahmen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Hat der Mitarbeiter eine eigene E-Mail Adresse.&quot; ähnelt.
        /// </summary>
        public static string Hat_der_Mitarbeiter_eine_eigene_E_Mail_Adresse_ {
            get {
                return ResourceManager.GetString("Hat_der_Mitarbeiter_eine_eigene_E_Mail_Adresse_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot; hat Ihre Zugangsdaten für die EvroTro Zeiterfassung geaendert.&quot; ähnelt.
        /// </summary>
        public static string hat_Ihre_Zugangsdaten_für_die_EvroTro_Zeiterfassung_geaendert_ {
            get {
                return ResourceManager.GetString("hat_Ihre_Zugangsdaten_für_die_EvroTro_Zeiterfassung_geaendert_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Hiermit ermächtige ich EvroTro, die zu entrichtenden Zahlungen bei Fälligkeit durch Lastschrift einzuziehen. Diese Einzugsermächtigung ist jederzeit widerrufbar.&quot; ähnelt.
        /// </summary>
        public static string Hiermit_ermaechtige_ich_EvroTro__die_zu_entrichtenden_Zahlungen_bei_Faelligkeit_durch_Lastschrift_einzuziehen__Diese_Einzugsermaeachtigung_ist_jederzeit_widerrufbar_ {
            get {
                return ResourceManager.GetString("Hiermit_ermaechtige_ich_EvroTro__die_zu_entrichtenden_Zahlungen_bei_Faelligkeit_durch_Lastschrift" +
                        "_einzuziehen__Diese_Einzugsermaeachtigung_ist_jederzeit_widerrufbar_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Ihr Api-Schluessel lautet: &quot; ähnelt.
        /// </summary>
        public static string Ihr_Api_Schluessel_lautet_ {
            get {
                return ResourceManager.GetString("Ihr_Api_Schluessel_lautet_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Ihr API Schluessel wurde erstellt.&quot; ähnelt.
        /// </summary>
        public static string Ihr_API_Schluessel_wurde_erstellt_ {
            get {
                return ResourceManager.GetString("Ihr_API_Schluessel_wurde_erstellt_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Ihr API Schlüssel wurde neu generiert.&quot; ähnelt.
        /// </summary>
        public static string Ihr_API_Schlüssel_wurde_neu_generiert_ {
            get {
                return ResourceManager.GetString("Ihr_API_Schlüssel_wurde_neu_generiert_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Ihr Benutzerzugang wurde von einem Ihrer Administratoren deaktiviert.&quot; ähnelt.
        /// </summary>
        public static string Ihr_Benutzerzugang_wurde_von_einem_Ihrer_Administratoren_deaktiviert_ {
            get {
                return ResourceManager.GetString("Ihr_Benutzerzugang_wurde_von_einem_Ihrer_Administratoren_deaktiviert_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Ihr Konto konnte nicht auf die Vollversion umgestellt werden.&quot; ähnelt.
        /// </summary>
        public static string Ihr_Konto_konnte_nicht_auf_die_Vollversion_umgestellt_werden_ {
            get {
                return ResourceManager.GetString("Ihr_Konto_konnte_nicht_auf_die_Vollversion_umgestellt_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Ihr Logo konnte aus folgenden Gruenden nicht gespeichert werden:&quot; ähnelt.
        /// </summary>
        public static string Ihr_Logo_konnte_aus_folgenden_Gruenden_nicht_gespeichert_werden_ {
            get {
                return ResourceManager.GetString("Ihr_Logo_konnte_aus_folgenden_Gruenden_nicht_gespeichert_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Ihr Logo wurde entfernt und wird nicht mehr in Ihren Auswertungen erscheinen.&quot; ähnelt.
        /// </summary>
        public static string Ihr_Logo_wurde_entfernt_und_wird_nicht_mehr_in_Ihren_Auswertungen_erscheinen_ {
            get {
                return ResourceManager.GetString("Ihr_Logo_wurde_entfernt_und_wird_nicht_mehr_in_Ihren_Auswertungen_erscheinen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Ihre E-Mail Adresse bei Paypal&quot; ähnelt.
        /// </summary>
        public static string Ihre_E_Mail_Adresse_bei_Paypal {
            get {
                return ResourceManager.GetString("Ihre_E_Mail_Adresse_bei_Paypal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Ihre Einstellungen wurden gespeichert&quot; ähnelt.
        /// </summary>
        public static string Ihre_Einstellungen_wurden_gespeichert {
            get {
                return ResourceManager.GetString("Ihre_Einstellungen_wurden_gespeichert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Ihre Kollegen und Mitarbeiter können EvroTro mit Ihnen zusammen nutzen. Auf dieser Seite können Sie Benutzerkonten verwalten und neue Mitarbeiter anlegen.&quot; ähnelt.
        /// </summary>
        public static string Ihre_Kollegen_und_Mitarbeiter_können_EvroTro_mit_Ihnen_zusammen_nutzen__Auf_dieser_Seite_können_Sie_Benutzerkonten_verwalten_und_neue_Mitarbeiter_anlegen_ {
            get {
                return ResourceManager.GetString("Ihre_Kollegen_und_Mitarbeiter_können_EvroTro_mit_Ihnen_zusammen_nutzen__Auf_dieser_Seite_könne" +
                        "n_Sie_Benutzerkonten_verwalten_und_neue_Mitarbeiter_anlegen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Ja&quot; ähnelt.
        /// </summary>
        public static string Ja {
            get {
                return ResourceManager.GetString("Ja", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;kein Mitarbeiter&quot; ähnelt.
        /// </summary>
        public static string kein_Mitarbeiter {
            get {
                return ResourceManager.GetString("kein_Mitarbeiter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;kein Projekt&quot; ähnelt.
        /// </summary>
        public static string kein_Projekt {
            get {
                return ResourceManager.GetString("kein_Projekt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;keine Taetigkeit&quot; ähnelt.
        /// </summary>
        public static string keine_Taetigkeit {
            get {
                return ResourceManager.GetString("keine_Taetigkeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Keine Taetigkeit für den Suchbegriff &apos;&quot;searchstring&quot;&apos; gefunden.&quot; ähnelt.
        /// </summary>
        public static string Keine_Taetigkeit_für_den_Suchbegriff__searchstring__gefunden_ {
            get {
                return ResourceManager.GetString("Keine_Taetigkeit_für_den_Suchbegriff__searchstring__gefunden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Keinen Kunden zuweisen&quot; ähnelt.
        /// </summary>
        public static string Keinen_Kunden_zuweisen {
            get {
                return ResourceManager.GetString("Keinen_Kunden_zuweisen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Klicken Sie bitte hier&quot; ähnelt.
        /// </summary>
        public static string Klicken_Sie_bitte_hier {
            get {
                return ResourceManager.GetString("Klicken_Sie_bitte_hier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Kontoinhaber&quot; ähnelt.
        /// </summary>
        public static string Kontoinhaber {
            get {
                return ResourceManager.GetString("Kontoinhaber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Kontoinhaber ist zu lang.&quot; ähnelt.
        /// </summary>
        public static string Kontoinhaber_ist_zu_lang {
            get {
                return ResourceManager.GetString("Kontoinhaber_ist_zu_lang", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Kontonummer&quot; ähnelt.
        /// </summary>
        public static string Kontonummer {
            get {
                return ResourceManager.GetString("Kontonummer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Kontonummer ist zu lang.&quot; ähnelt.
        /// </summary>
        public static string Kontonummer_ist_zu_lang {
            get {
                return ResourceManager.GetString("Kontonummer_ist_zu_lang", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Kontonummer muss aus Zahlen bestehen.&quot; ähnelt.
        /// </summary>
        public static string Kontonummer_muss_aus_Zahlen_bestehen {
            get {
                return ResourceManager.GetString("Kontonummer_muss_aus_Zahlen_bestehen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Kunde&quot; ähnelt.
        /// </summary>
        public static string Kunde {
            get {
                return ResourceManager.GetString("Kunde", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Kunde „{0}“ gelöscht&quot; ähnelt.
        /// </summary>
        public static string Kunde___0___gelöscht {
            get {
                return ResourceManager.GetString("Kunde___0___gelöscht", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Kunde „{0}“ abgelegt.&quot; ähnelt.
        /// </summary>
        public static string Kunde__0__abgelegt {
            get {
                return ResourceManager.GetString("Kunde__0__abgelegt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Kunde „{0}“ reaktiviert.&quot; ähnelt.
        /// </summary>
        public static string Kunde__0__reaktiviert {
            get {
                return ResourceManager.GetString("Kunde__0__reaktiviert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Kunde konnnte nicht angelegt werden.&quot; ähnelt.
        /// </summary>
        public static string Kunde_konnnte_nicht_angelegt_werden_ {
            get {
                return ResourceManager.GetString("Kunde_konnnte_nicht_angelegt_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Kunden&quot; ähnelt.
        /// </summary>
        public static string Kunden {
            get {
                return ResourceManager.GetString("Kunden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Kunden verwalten&quot; ähnelt.
        /// </summary>
        public static string Kunden_verwalten {
            get {
                return ResourceManager.GetString("Kunden_verwalten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Kundendaten aendern&quot; ähnelt.
        /// </summary>
        public static string Kundendaten_aendern {
            get {
                return ResourceManager.GetString("Kundendaten_aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Kundendaten speichern&quot; ähnelt.
        /// </summary>
        public static string Kundendaten_speichern {
            get {
                return ResourceManager.GetString("Kundendaten_speichern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Kundenname&quot; ähnelt.
        /// </summary>
        public static string Kundenname {
            get {
                return ResourceManager.GetString("Kundenname", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Kundenverwaltung&quot; ähnelt.
        /// </summary>
        public static string Kundenverwaltung {
            get {
                return ResourceManager.GetString("Kundenverwaltung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Land &quot; ähnelt.
        /// </summary>
        public static string Land_ {
            get {
                return ResourceManager.GetString("Land_", resourceCulture);
            }
        }
        
        public static string LAST_USED_PROJECTS {
            get {
                return ResourceManager.GetString("LAST_USED_PROJECTS", resourceCulture);
            }
        }
        
        public static string LAST_USED_PROJECTS_MOBILE {
            get {
                return ResourceManager.GetString("LAST_USED_PROJECTS_MOBILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Lastschrift&quot; ähnelt.
        /// </summary>
        public static string Lastschrift {
            get {
                return ResourceManager.GetString("Lastschrift", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Letzter Eintrag&quot; ähnelt.
        /// </summary>
        public static string Letzter_Eintrag {
            get {
                return ResourceManager.GetString("Letzter_Eintrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Letzter Zeiteintrag&quot; ähnelt.
        /// </summary>
        public static string Letzter_Zeiteintrag {
            get {
                return ResourceManager.GetString("Letzter_Zeiteintrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Login-Adresse darf nur die Zeichen a-z, 0-9 sowie Bindestriche enthalten.&quot; ähnelt.
        /// </summary>
        public static string Login_Adresse_darf_nur_die_Zeichen_a_z__0_9_sowie_Bindestriche_enthalten {
            get {
                return ResourceManager.GetString("Login_Adresse_darf_nur_die_Zeichen_a_z__0_9_sowie_Bindestriche_enthalten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Login-Adresse fehlt.&quot; ähnelt.
        /// </summary>
        public static string Login_Adresse_fehlt {
            get {
                return ResourceManager.GetString("Login_Adresse_fehlt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Login-Adresse ist zu lang.&quot; ähnelt.
        /// </summary>
        public static string Login_Adresse_ist_zu_lang {
            get {
                return ResourceManager.GetString("Login_Adresse_ist_zu_lang", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;EvroTro | Noch nicht synchrononisierte Zeiteinträge&quot; ähnelt.
        /// </summary>
        public static string EvroTro_Noch_nicht_synchrononisierte_Zeiteinträge {
            get {
                return ResourceManager.GetString("EvroTro_Noch_nicht_synchrononisierte_Zeiteinträge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Mitar-&lt;br/&gt;beiter&quot; ähnelt.
        /// </summary>
        public static string Mitar__br___beiter {
            get {
                return ResourceManager.GetString("Mitar__br___beiter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Mitarbeiter anlegen&quot; ähnelt.
        /// </summary>
        public static string Mitarbeiter_anlegen {
            get {
                return ResourceManager.GetString("Mitarbeiter_anlegen", resourceCulture);
            }
        }

        public static string Mitarbeiter_für_Projekt___0__ {
            get {
                return ResourceManager.GetString("Mitarbeiter_für_Projekt___0__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Mitarbeiter konnnte nicht angelegt werden.&quot; ähnelt.
        /// </summary>
        public static string Mitarbeiter_konnnte_nicht_angelegt_werden_ {
            get {
                return ResourceManager.GetString("Mitarbeiter_konnnte_nicht_angelegt_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Mitarbeiter konnte nicht gespeichert werden.&quot; ähnelt.
        /// </summary>
        public static string Mitarbeiter_konnte_nicht_gespeichert_werden_ {
            get {
                return ResourceManager.GetString("Mitarbeiter_konnte_nicht_gespeichert_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Mitarbeiter&quot; ähnelt.
        /// </summary>
        public static string Mitarbeiter_Plural {
            get {
                return ResourceManager.GetString("Mitarbeiter_Plural", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Mitarbeiter&quot; ähnelt.
        /// </summary>
        public static string Mitarbeiter_Singular {
            get {
                return ResourceManager.GetString("Mitarbeiter_Singular", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Mitarbeiter Verwalten&quot; ähnelt.
        /// </summary>
        public static string Mitarbeiter_Verwalten {
            get {
                return ResourceManager.GetString("Mitarbeiter_Verwalten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Mitarbeiter zuweisen&quot; ähnelt.
        /// </summary>
        public static string Mitarbeiter_zuweisen {
            get {
                return ResourceManager.GetString("Mitarbeiter_zuweisen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Mitarbeiterdaten aendern&quot; ähnelt.
        /// </summary>
        public static string Mitarbeiterdaten_aendern {
            get {
                return ResourceManager.GetString("Mitarbeiterdaten_aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Möchten Sie ein neues Passwort auswählen?&quot; ähnelt.
        /// </summary>
        public static string Moechten_Sie_ein_neues_Passwort_auswählen_ {
            get {
                return ResourceManager.GetString("Moechten_Sie_ein_neues_Passwort_auswählen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Nachname&quot; ähnelt.
        /// </summary>
        public static string Nachname {
            get {
                return ResourceManager.GetString("Nachname", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Nachname &quot; ähnelt.
        /// </summary>
        public static string Nachname_ {
            get {
                return ResourceManager.GetString("Nachname_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Name und Sitz der Bank&quot; ähnelt.
        /// </summary>
        public static string Name_und_Sitz_der_Bank {
            get {
                return ResourceManager.GetString("Name_und_Sitz_der_Bank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Nein&quot; ähnelt.
        /// </summary>
        public static string Nein {
            get {
                return ResourceManager.GetString("Nein", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Neu generieren&quot; ähnelt.
        /// </summary>
        public static string Neu_generieren {
            get {
                return ResourceManager.GetString("Neu_generieren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Neue Taetigkeit anlegen&quot; ähnelt.
        /// </summary>
        public static string Neue_Taetigkeit_anlegen {
            get {
                return ResourceManager.GetString("Neue_Taetigkeit_anlegen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Neuen API-Schlüssel generieren&quot; ähnelt.
        /// </summary>
        public static string Neuen_API_Schlüssel_generieren {
            get {
                return ResourceManager.GetString("Neuen_API_Schlüssel_generieren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Neuen Mitarbeiter anlegen&quot; ähnelt.
        /// </summary>
        public static string Neuen_Mitarbeiter_anlegen {
            get {
                return ResourceManager.GetString("Neuen_Mitarbeiter_anlegen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Neues Projekt anlegen&quot; ähnelt.
        /// </summary>
        public static string Neues_Projekt_anlegen {
            get {
                return ResourceManager.GetString("Neues_Projekt_anlegen", resourceCulture);
            }
        }

        public static string Neues_Projekt_hinzufuegen {
            get {
                return ResourceManager.GetString("Neues_Projekt_hinzufuegen", resourceCulture);
            }
        }

        public static string NO_DEPARTMENT_ASSIGNED {
            get {
                return ResourceManager.GetString("NO_DEPARTMENT_ASSIGNED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;noch kein Schluessel generiert&quot; ähnelt.
        /// </summary>
        public static string Noch_kein_Schluessel_generiert {
            get {
                return ResourceManager.GetString("Noch_kein_Schluessel_generiert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Nutzerprofil&quot; ähnelt.
        /// </summary>
        public static string Nutzerprofil {
            get {
                return ResourceManager.GetString("Nutzerprofil", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Ändern&quot; ähnelt.
        /// </summary>
        public static string Password_aendern {
            get {
                return ResourceManager.GetString("Password_aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Paypal&quot; ähnelt.
        /// </summary>
        public static string Paypal {
            get {
                return ResourceManager.GetString("Paypal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Persönliche Daten&quot; ähnelt.
        /// </summary>
        public static string Persoenliche_Daten {
            get {
                return ResourceManager.GetString("Persoenliche_Daten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Bitte den Projektnamen auswählen!&quot; ähnelt.
        /// </summary>
        public static string PLEASE_CHOOSE_PROJECT {
            get {
                return ResourceManager.GetString("PLEASE_CHOOSE_PROJECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Postleitzahl &quot; ähnelt.
        /// </summary>
        public static string Postleitzahl_ {
            get {
                return ResourceManager.GetString("Postleitzahl_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Postleitzahl fehlt.&quot; ähnelt.
        /// </summary>
        public static string Postleitzahl_fehlt {
            get {
                return ResourceManager.GetString("Postleitzahl_fehlt", resourceCulture);
            }
        }
        
        public static string PROJECT_NAME_ALREADY_EXISTS {
            get {
                return ResourceManager.GetString("PROJECT_NAME_ALREADY_EXISTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Projekt&quot; ähnelt.
        /// </summary>
        public static string Projekt {
            get {
                return ResourceManager.GetString("Projekt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Projekt „{0}“ abgelegt.&quot; ähnelt.
        /// </summary>
        public static string Projekt___0___abgelegt {
            get {
                return ResourceManager.GetString("Projekt___0___abgelegt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Projekt „{0}“ aktiviert.&quot; ähnelt.
        /// </summary>
        public static string Projekt___0___aktiviert {
            get {
                return ResourceManager.GetString("Projekt___0___aktiviert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Projekt „{0}“ gelöscht.&quot; ähnelt.
        /// </summary>
        public static string Projekt___0___geloescht_ {
            get {
                return ResourceManager.GetString("Projekt___0___geloescht_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Projekt „{0}“ wurde angelegt&quot; ähnelt.
        /// </summary>
        public static string Projekt___0___wurde_angelegt {
            get {
                return ResourceManager.GetString("Projekt___0___wurde_angelegt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Projekt aendern&quot; ähnelt.
        /// </summary>
        public static string Projekt_aendern {
            get {
                return ResourceManager.GetString("Projekt_aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Projekt erstellen&quot; ähnelt.
        /// </summary>
        public static string Projekt_erstellen {
            get {
                return ResourceManager.GetString("Projekt_erstellen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Projekt ist aktiv.&quot; ähnelt.
        /// </summary>
        public static string Projekt_ist_aktiv {
            get {
                return ResourceManager.GetString("Projekt_ist_aktiv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Projekt konnnte nicht erstellt werden.&quot; ähnelt.
        /// </summary>
        public static string Projekt_konnnte_nicht_erstellt_werden_ {
            get {
                return ResourceManager.GetString("Projekt_konnnte_nicht_erstellt_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Projektdaten aendern&quot; ähnelt.
        /// </summary>
        public static string Projektdaten_aendern {
            get {
                return ResourceManager.GetString("Projektdaten_aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Projekte&quot; ähnelt.
        /// </summary>
        public static string Projekte {
            get {
                return ResourceManager.GetString("Projekte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Projekte für „''{0}''“&quot; ähnelt.
        /// </summary>
        public static string Projekte_für__0_ {
            get {
                return ResourceManager.GetString("Projekte_für__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Projekte für Taetigkeit &quot;{0}&quot;&quot; ähnelt.
        /// </summary>
        public static string Projekte_für_Taetigkeit__0_ {
            get {
                return ResourceManager.GetString("Projekte_für_Taetigkeit__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Projekte verwalten&quot; ähnelt.
        /// </summary>
        public static string Projekte_verwalten {
            get {
                return ResourceManager.GetString("Projekte_verwalten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Projekte zuweisen&quot; ähnelt.
        /// </summary>
        public static string Projekte_Zuweisen {
            get {
                return ResourceManager.GetString("Projekte_Zuweisen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Projektname&quot; ähnelt.
        /// </summary>
        public static string Projektname {
            get {
                return ResourceManager.GetString("Projektname", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Projektname fehlt.&quot; ähnelt.
        /// </summary>
        public static string Projektname_fehlt {
            get {
                return ResourceManager.GetString("Projektname_fehlt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Projektverwaltung&quot; ähnelt.
        /// </summary>
        public static string Projektverwaltung {
            get {
                return ResourceManager.GetString("Projektverwaltung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;reaktivieren&quot; ähnelt.
        /// </summary>
        public static string Reaktivieren {
            get {
                return ResourceManager.GetString("Reaktivieren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;reaktiviert&quot; ähnelt.
        /// </summary>
        public static string reaktiviert {
            get {
                return ResourceManager.GetString("reaktiviert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Seite gesperrt&quot; ähnelt.
        /// </summary>
        public static string Seite_gesperrt {
            get {
                return ResourceManager.GetString("Seite_gesperrt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Sie haben &quot;{0}&quot; {1} {2}&quot; zugewiesen.&quot; ähnelt.
        /// </summary>
        public static string Sie_haben__0___1___2__zugewiesen_ {
            get {
                return ResourceManager.GetString("Sie_haben__0___1___2__zugewiesen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Sie haben das Projekt „{0}“ {1} zugewiesen.&quot; ähnelt.
        /// </summary>
        public static string Sie_haben_das_Projekt___0____1__zugewiesen_ {
            get {
                return ResourceManager.GetString("Sie_haben_das_Projekt___0____1__zugewiesen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Sie haben Ihre Zugangsdaten für die EvroTro Zeiterfassung geaendert.&quot; ähnelt.
        /// </summary>
        public static string Sie_haben_Ihre_Zugangsdaten_für_die_EvroTro_Zeiterfassung_geaendert_ {
            get {
                return ResourceManager.GetString("Sie_haben_Ihre_Zugangsdaten_für_die_EvroTro_Zeiterfassung_geaendert_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Sie können Ihr Passwort nicht selbst zurücksetzen, da für Ihr Benutzerkonto keine E-Mail hinterlegt wurde. Bitte wenden Sie sich an Ihren Administrator, damit dieser sich in Ihr Benutzerkonto einloggt und das Passwort für Sie zuruecksetzt.&quot; ähnelt.
        /// </summary>
        public static string Sie_koennen_Ihr_Passwort_nicht_selbst_zurücksetzen__da_für_Ihr_Benutzerkonto_keine_E_Mail_hinterlegt_wurde__Bitte_wenden_Sie_sich_an_Ihren_Administrator__damit_dieser_sich_in_Ihr_Benutzerkonto_einloggt_und_das_Passwort_für_Sie_zuruecksetzt_ {
            get {
                return ResourceManager.GetString("Sie_koennen_Ihr_Passwort_nicht_selbst_zurücksetzen__da_für_Ihr_Benutzerkonto_keine_E_Mail_hinte" +
                        "rlegt_wurde__Bitte_wenden_Sie_sich_an_Ihren_Administrator__damit_dieser_sich_" +
                        "in_Ihr_Benutzerkonto_einloggt_und_das_Passwort_für_Sie_zuruecksetzt_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Sie können in jeder EvroTro Auswertung Ihr Firmenlogo anzeigen lassen usw.&quot; ähnelt.
        /// </summary>
        public static string Sie_koennen_in_jeder_EvroTro_Auswertung_Ihr_Firmenlogo_anzeigen_lassen_usw {
            get {
                return ResourceManager.GetString("Sie_koennen_in_jeder_EvroTro_Auswertung_Ihr_Firmenlogo_anzeigen_lassen_usw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Sie können nicht ihr eigenes Benutzerkonto deaktivieren.&quot; ähnelt.
        /// </summary>
        public static string Sie_koennen_nicht_ihr_eigenes_Benutzerkonto_deaktivieren_ {
            get {
                return ResourceManager.GetString("Sie_koennen_nicht_ihr_eigenes_Benutzerkonto_deaktivieren_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Sie können nicht Ihr eigenes Benutzerkonto löschen.&quot; ähnelt.
        /// </summary>
        public static string Sie_koennen_nicht_Ihr_eigenes_Benutzerkonto_löschen_ {
            get {
                return ResourceManager.GetString("Sie_koennen_nicht_Ihr_eigenes_Benutzerkonto_löschen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Sie könnten die Tätigkeit stattdessen ablegen).&quot; ähnelt.
        /// </summary>
        public static string Sie_koennten_die_Tätigkeit_stattdessen_ablegen_ {
            get {
                return ResourceManager.GetString("Sie_koennten_die_Tätigkeit_stattdessen_ablegen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Sie sind §§§Standardnutzer..&quot; ähnelt.
        /// </summary>
        public static string Sie_sind__Standardnutzer {
            get {
                return ResourceManager.GetString("Sie_sind__Standardnutzer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Sie sind ein Administrator.&quot; ähnelt.
        /// </summary>
        public static string Sie_sind_ein_Administrator_ {
            get {
                return ResourceManager.GetString("Sie_sind_ein_Administrator_", resourceCulture);
            }
        }
        
        public static string Sie_verfuegen_nicht_ueber_ausreichende_Zugriffsrechte__um_diese_Seite_zu_betrachten__ {
            get {
                return ResourceManager.GetString("Sie_verfuegen_nicht_ueber_ausreichende_Zugriffsrechte__um_diese_Seite_zu_betrachten__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Sie verfuegen über erweiterte Benutzerrechte.&quot; ähnelt.
        /// </summary>
        public static string Sie_verfuegen_ueber_erweiterte_Benutzerrechte_ {
            get {
                return ResourceManager.GetString("Sie_verfuegen_ueber_erweiterte_Benutzerrechte_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Sonstiges&quot; ähnelt.
        /// </summary>
        public static string Sonstiges {
            get {
                return ResourceManager.GetString("Sonstiges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Stadt &quot; ähnelt.
        /// </summary>
        public static string Stadt_ {
            get {
                return ResourceManager.GetString("Stadt_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Stadt fehlt.&quot; ähnelt.
        /// </summary>
        public static string Stadt_fehlt {
            get {
                return ResourceManager.GetString("Stadt_fehlt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Standard&quot; ähnelt.
        /// </summary>
        public static string Standard {
            get {
                return ResourceManager.GetString("Standard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Strasse &quot; ähnelt.
        /// </summary>
        public static string Strasse_ {
            get {
                return ResourceManager.GetString("Strasse_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Straße 2 &quot; ähnelt.
        /// </summary>
        public static string Straße_2_ {
            get {
                return ResourceManager.GetString("Straße_2_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Stunden-&lt;br/&gt;rahmen&quot; ähnelt.
        /// </summary>
        public static string Stunden__br___rahmen {
            get {
                return ResourceManager.GetString("Stunden__br___rahmen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Taetigkeit&quot; ähnelt.
        /// </summary>
        public static string Taetigkeit {
            get {
                return ResourceManager.GetString("Taetigkeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Taetigkeit „{0}“ gelöscht.&quot; ähnelt.
        /// </summary>
        public static string Taetigkeit___0___geloescht {
            get {
                return ResourceManager.GetString("Taetigkeit___0___geloescht", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Taetigkeit „{0}“ {1}&quot; ähnelt.
        /// </summary>
        public static string Taetigkeit__0___1_ {
            get {
                return ResourceManager.GetString("Taetigkeit__0___1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Taetigkeit aendern&quot; ähnelt.
        /// </summary>
        public static string Taetigkeit_aendern {
            get {
                return ResourceManager.GetString("Taetigkeit_aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Taetigkeit erstellen&quot; ähnelt.
        /// </summary>
        public static string Taetigkeit_erstellen {
            get {
                return ResourceManager.GetString("Taetigkeit_erstellen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Taetigkeit ist abrechenbar.&quot; ähnelt.
        /// </summary>
        public static string Taetigkeit_ist_abrechenbar {
            get {
                return ResourceManager.GetString("Taetigkeit_ist_abrechenbar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Taetigkeit ist aktiv.&quot; ähnelt.
        /// </summary>
        public static string Taetigkeit_ist_aktiv {
            get {
                return ResourceManager.GetString("Taetigkeit_ist_aktiv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Taetigkeit konnnte nicht angelegt werden.&quot; ähnelt.
        /// </summary>
        public static string Taetigkeit_konnnte_nicht_angelegt_werden_ {
            get {
                return ResourceManager.GetString("Taetigkeit_konnnte_nicht_angelegt_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Taetigkeit konnte nicht geändert werden.&quot; ähnelt.
        /// </summary>
        public static string Taetigkeit_konnte_nicht_geaendert_werden_ {
            get {
                return ResourceManager.GetString("Taetigkeit_konnte_nicht_geaendert_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Taetigkeiten&quot; ähnelt.
        /// </summary>
        public static string Taetigkeiten {
            get {
                return ResourceManager.GetString("Taetigkeiten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Taetigkeiten für das Projekt &quot;{0}&quot;&quot; ähnelt.
        /// </summary>
        public static string Taetigkeiten_für_das_Projekt__0_ {
            get {
                return ResourceManager.GetString("Taetigkeiten_für_das_Projekt__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Taetigkeiten zuweisen&quot; ähnelt.
        /// </summary>
        public static string Taetigkeiten_zuweisen {
            get {
                return ResourceManager.GetString("Taetigkeiten_zuweisen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Taetigkeitenverwaltung ausgeschaltet (Achtung: Diese Einstellung wird nicht bei Verwendung der EvroTro Smartphone Apps empfohlen).&quot; ähnelt.
        /// </summary>
        public static string Taetigkeitenverwaltung_ausgeschaltet__Achtung__Diese_Einstellung_wird_nicht_bei_Verwendung_der_EvroTro_Smartphone_Apps_empfohlen_ {
            get {
                return ResourceManager.GetString("Taetigkeitenverwaltung_ausgeschaltet__Achtung__Diese_Einstellung_wird_nicht_bei_Verwendung_der" +
                        "_EvroTro_Smartphone_Apps_empfohlen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Taetigkeitsbeschreibung fehlt.&quot; ähnelt.
        /// </summary>
        public static string Taetigkeitsbeschreibung_fehlt {
            get {
                return ResourceManager.GetString("Taetigkeitsbeschreibung_fehlt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Taetigkeitsbeschreibung ist zu lang.&quot; ähnelt.
        /// </summary>
        public static string Taetigkeitsbeschreibung_ist_zu_lang {
            get {
                return ResourceManager.GetString("Taetigkeitsbeschreibung_ist_zu_lang", resourceCulture);
            }
        }
        
        public static string Tasks_Are_Billable_Help {
            get {
                return ResourceManager.GetString("Tasks_Are_Billable_Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Tätigkeitenverwaltung&quot; ähnelt.
        /// </summary>
        public static string Tätigkeitenverwaltung {
            get {
                return ResourceManager.GetString("Tätigkeitenverwaltung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Telefon &quot; ähnelt.
        /// </summary>
        public static string Telefon_ {
            get {
                return ResourceManager.GetString("Telefon_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Dieser Zeiteintrag liegt vor dem Buchungsschluss und kann daher nicht mehr geändert werden.&quot; ähnelt.
        /// </summary>
        public static string TimeEntrySearch_Dieser_Zeiteintrag_liegt_vor_dem_Buchungsschluss_und_kann_daher_nicht_mehr_geaendert_werden_ {
            get {
                return ResourceManager.GetString("TimeEntrySearch_Dieser_Zeiteintrag_liegt_vor_dem_Buchungsschluss_und_kann_daher_nicht_mehr_geaendert_" +
                        "werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;§§§ {0} Zeiteinträge waren bereits abgeschlossen und mussten daher nicht verändert werden.&quot; ähnelt.
        /// </summary>
        public static string TimeEntrySearchController_SetLockStatus____0__Zeiteintraege_waren_bereits_abgeschlossen_und_mussten_daher_nicht_veraendert_werden_ {
            get {
                return ResourceManager.GetString("TimeEntrySearchController_SetLockStatus____0__Zeiteintraege_waren_bereits_abgeschlossen_und_muss" +
                        "ten_daher_nicht_veraendert_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;§§§ {0} Zeiteintrag war bereits abgeschlossen und musste daher nicht verändert werden.&quot; ähnelt.
        /// </summary>
        public static string TimeEntrySearchController_SetLockStatus____0__Zeiteintrag_war_bereits_abgeschlossen_und_musste_daher_nicht_veraendert_werden_ {
            get {
                return ResourceManager.GetString("TimeEntrySearchController_SetLockStatus____0__Zeiteintrag_war_bereits_abgeschlossen_und_musste_da" +
                        "her_nicht_veraendert_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;{0} Zeiteintrag war nicht abgeschlossen und musste daher nicht verändert werden.&quot; ähnelt.
        /// </summary>
        public static string TimeEntrySearchController_SetLockStatus____0__Zeiteintrag_war_nicht_abgeschlossen_und_musste_daher_nicht_veraendert_werden_ {
            get {
                return ResourceManager.GetString("TimeEntrySearchController_SetLockStatus____0__Zeiteintrag_war_nicht_abgeschlossen_und_musste_daher_n" +
                        "icht_veraendert_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;{0} Zeiteinträge waren nicht abgeschlossen und mussten daher nicht verändert werden.&quot; ähnelt.
        /// </summary>
        public static string TimeEntrySearchController_SetLockStatus____0__Zeiteinträge_waren_nicht_abgeschlossen_und_mussten_daher_nicht_veraendert_werden_ {
            get {
                return ResourceManager.GetString("TimeEntrySearchController_SetLockStatus____0__Zeiteinträge_waren_nicht_abgeschlossen_und_musste" +
                        "n_daher_nicht_veraendert_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;{0} Zeiteinträge sind noch laufende Stoppuhren und können daher nicht abgeschlossen werden.&quot; ähnelt.
        /// </summary>
        public static string TimeEntrySearchController_SetLockStatus__0__Zeiteinträge_sind_noch_laufende_Stoppuhren_und_können_daher_nicht_abgeschlossen_werden_ {
            get {
                return ResourceManager.GetString("TimeEntrySearchController_SetLockStatus__0__Zeiteinträge_sind_noch_laufende_Stoppuhren_und_könne" +
                        "n_daher_nicht_abgeschlossen_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Ein §§§ Zeiteintrag ist eine noch laufende Stoppuhr und können daher nicht abgeschlossen werden.&quot; ähnelt.
        /// </summary>
        public static string TimeEntrySearchController_SetLockStatus__Ein__Zeiteintrag_ist_eine_noch_laufende_Stoppuhr_und_kannen_daher_nicht_abgeschlossen_werden_ {
            get {
                return ResourceManager.GetString("TimeEntrySearchController_SetLockStatus__Ein__Zeiteintrag_ist_eine_noch_laufende_Stoppuhr_und_ka" +
                        "nnen_daher_nicht_abgeschlossen_werden_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Zeiteintraege wurden abgeschlossen.&quot; ähnelt.
        /// </summary>
        public static string TimeEntrySearchController_SetLockStatus__Zeiteintraege_wurden_abgeschlossen {
            get {
                return ResourceManager.GetString("TimeEntrySearchController_SetLockStatus__Zeiteintraege_wurden_abgeschlossen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Zeiteintraege wurden aufgeschlossen.&quot; ähnelt.
        /// </summary>
        public static string TimeEntrySearchController_SetLockStatus__Zeiteintraege_wurden_aufgeschlossen {
            get {
                return ResourceManager.GetString("TimeEntrySearchController_SetLockStatus__Zeiteintraege_wurden_aufgeschlossen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Ein Zeiteintrag wurde abgeschlossen.&quot; ähnelt.
        /// </summary>
        public static string TimeEntrySearchController_SetLockStatus_Ein_Zeiteintrag_wurde_abgeschlossen_ {
            get {
                return ResourceManager.GetString("TimeEntrySearchController_SetLockStatus_Ein_Zeiteintrag_wurde_abgeschlossen_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Ein §§§ Zeiteintrag wurde entsperrt.&quot; ähnelt.
        /// </summary>
        public static string TimeEntrySearchController_SetLockStatus_Ein_Zeiteintrag_wurde_entsperrt {
            get {
                return ResourceManager.GetString("TimeEntrySearchController_SetLockStatus_Ein_Zeiteintrag_wurde_entsperrt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Umsatzsteuer ID ist zu lang.&quot; ähnelt.
        /// </summary>
        public static string Umsatzsteuer_ID_ist_zu_lang {
            get {
                return ResourceManager.GetString("Umsatzsteuer_ID_ist_zu_lang", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Umsatzsteuer ID Nummer&quot; ähnelt.
        /// </summary>
        public static string Umsatzsteuer_Identifikationsnummer {
            get {
                return ResourceManager.GetString("Umsatzsteuer_Identifikationsnummer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;ungültige Zahlungsmethode&quot; ähnelt.
        /// </summary>
        public static string Ungueltige_Zahlungsmethode {
            get {
                return ResourceManager.GetString("Ungueltige_Zahlungsmethode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Ungültiges Zahlungsintervall.&quot; ähnelt.
        /// </summary>
        public static string Ungültiges_Zahlungsintervall {
            get {
                return ResourceManager.GetString("Ungültiges_Zahlungsintervall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Benutzer&quot; ähnelt.
        /// </summary>
        public static string User {
            get {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Abteilungen&quot; ähnelt.
        /// </summary>
        public static string UsersComboBoxViewModel_UsersComboBoxViewModel_Abteilungen {
            get {
                return ResourceManager.GetString("UsersComboBoxViewModel_UsersComboBoxViewModel_Abteilungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Einzelne Mitarbeiter&quot; ähnelt.
        /// </summary>
        public static string UsersComboBoxViewModel_UsersComboBoxViewModel_Einzelne_Mitarbeiter {
            get {
                return ResourceManager.GetString("UsersComboBoxViewModel_UsersComboBoxViewModel_Einzelne_Mitarbeiter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Verbuchte Arbeitszeit&quot; ähnelt.
        /// </summary>
        public static string Verbuchte_Arbeitszeit {
            get {
                return ResourceManager.GetString("Verbuchte_Arbeitszeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Verwaltung&quot; ähnelt.
        /// </summary>
        public static string Verwaltung {
            get {
                return ResourceManager.GetString("Verwaltung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Suchbegriff fehlt.&quot; ähnelt.
        /// </summary>
        public static string ViewModel_SearchString_Suchbegriff_fehlt {
            get {
                return ResourceManager.GetString("ViewModel_SearchString_Suchbegriff_fehlt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Vollversion abonnieren&quot; ähnelt.
        /// </summary>
        public static string Vollversion_abonnieren {
            get {
                return ResourceManager.GetString("Vollversion_abonnieren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Vorname&quot; ähnelt.
        /// </summary>
        public static string Vorname {
            get {
                return ResourceManager.GetString("Vorname", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Vorname &quot; ähnelt.
        /// </summary>
        public static string Vorname_ {
            get {
                return ResourceManager.GetString("Vorname_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Wählen Sie eine Zahlungsmethode aus.&quot; ähnelt.
        /// </summary>
        public static string Waehlen_Sie_eine_Zahlungsmethode_ {
            get {
                return ResourceManager.GetString("Waehlen_Sie_eine_Zahlungsmethode_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Währung ungültig.&quot; ähnelt.
        /// </summary>
        public static string Waehrung_ungueltig {
            get {
                return ResourceManager.GetString("Waehrung_ungueltig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Weitere-&lt;br/&gt;Aktionen&quot; ähnelt.
        /// </summary>
        public static string Weitere_br___Aktionen {
            get {
                return ResourceManager.GetString("Weitere_br___Aktionen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Zahlungsdaten&quot; ähnelt.
        /// </summary>
        public static string Zahlungsdaten {
            get {
                return ResourceManager.GetString("Zahlungsdaten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Zeiteinträge verwalten&quot; ähnelt.
        /// </summary>
        public static string Zeiteinträge_verwalten {
            get {
                return ResourceManager.GetString("Zeiteinträge_verwalten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Zugangsdaten erneut zusenden&quot; ähnelt.
        /// </summary>
        public static string Zugangsdaten_erneut_zusenden {
            get {
                return ResourceManager.GetString("Zugangsdaten_erneut_zusenden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Zugewiesen&quot; ähnelt.
        /// </summary>
        public static string Zugewiesen {
            get {
                return ResourceManager.GetString("Zugewiesen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;← Zur Verwaltungs-Hauptseite&quot; ähnelt.
        /// </summary>
        public static string Zur_Verwaltungs_Hauptseite {
            get {
                return ResourceManager.GetString("Zur_Verwaltungs_Hauptseite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;Zusatzfelder für Taetigkeiten&quot; ähnelt.
        /// </summary>
        public static string Zusatzfelder_für_Taetigkeiten {
            get {
                return ResourceManager.GetString("Zusatzfelder_für_Taetigkeiten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;▸ Zuweisungen von anderem Projekt kopieren&quot; ähnelt.
        /// </summary>
        public static string Zuweisungen_von_anderem_Projekt_kopieren {
            get {
                return ResourceManager.GetString("Zuweisungen_von_anderem_Projekt_kopieren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die &quot;▸ Zuweisungen von anderer Tätigkeit kopieren&quot; ähnelt.
        /// </summary>
        public static string Zuweisungen_von_anderer_Tätigkeit_kopieren {
            get {
                return ResourceManager.GetString("Zuweisungen_von_anderer_Tätigkeit_kopieren", resourceCulture);
            }
        }
    }
}

/*
 * Runs a sizing calculation for the current Position on a BackgroundWorker, collects every passing
 * IResultsHSCB in SuitableResults and stores one of them in Position.ResultsHSCB. Start captures
 * the caller's culture and any user-chosen HSCB, then runs the worker while pumping the WPF
 * dispatcher until it ends; the worker applies that culture and calls Calculate. For the HUC
 * application type, Calculate builds a single result from DSTV end-plate data through
 * CalculateDSTVConnection; otherwise it tries each AvailableHSCB entry in up to three layouts
 * through CalculateHSCBConnection. That path runs CalculateEinwirkungen for the Zuggurt and
 * Druckgurt forces, CalculateErfMenge to raise item counts until CalculateBolt and CalculateMuffe
 * pass, CaculateAxisDistX for spacing, and then the inherited checks. The bolt and Muffe tables
 * read in the constructor are shared by every run.
 */
#region Using

using System;
using HDFrame.Measurement;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.ComponentModel;
using System.Threading;
using System.Xml.Linq;
using System.Xml.XPath;
using devDept.Geometry;
using EVNODOR.Contracts;
using EVNODOR.DataSet;
using EVNODOR.Project;
using EVNODOR.Services;
using HDFrame.Data;
using HDFrame.Log;

#endregion

namespace EVNODOR.Calculation
{
  /// <summary>
  /// Members used here but not declared in this class, such as backgroundWorker, Position, isBusy,
  /// isCanceled, isCleared, gammaS and the Nachweis and Calculate helpers, come from
  /// CalculationBase. Every public entry into the calculation goes through Start, which hands the
  /// work to the worker thread.
  /// </summary>
  internal class CalculationHSCB : CalculationBase, ICalculationHSCB
  {
    /// <summary>
    /// Set in Start on the calling thread and applied to the worker thread in DoWork. Without it
    /// the worker would run under its default culture, and number formatting there could differ
    /// from the caller's.
    /// </summary>
    private System.Globalization.CultureInfo cultureInfo;
    /// <summary>
    /// Tolerance for comparing a Biegrollendurchmesser-to-diameter ratio with 10 or 15 in
    /// CaculateAxisDistX, and the allowed excess of VorhQuerkraft_V over the interpolated limit in
    /// CalculateMuffe_Interpolation.
    /// </summary>
    protected const double epsilon = 0.01;
    /// <summary>
    /// Copy of the HSCB already in Position.ResultsHSCB, taken in Start only when the application
    /// type is HSQ, its Durchmesser is non-zero and a user selection is set.
    /// CalculateHSCBConnection reuses its point lists for any candidate with the same diameter and
    /// Zuggurt count.
    /// </summary>
    private CHSCB_Data userHSCB = null;
    /// <summary>
    /// Bolt tension factor in Grenzzugkraft = K2 * fub / gammaM2 * Asp / 10.
    /// </summary>
    protected double K2 = 0.9;
    /// <summary>
    /// Partial safety factor for the bolt resistances.
    /// </summary>
    protected double gammaM2 = 1.25;

    /// <summary>
    /// Filled once by initMuffenData and searched by Name, such as "D20", in CalculateErfMenge,
    /// CalculateDSTVConnection and CalculateMuffe_Interpolation. The calculations wrap a found
    /// entry in a new CMuffen_Data before they set force values on it.
    /// </summary>
    private readonly List<IMuffen_Data> availableMuffen = new List<IMuffen_Data>();
    /// <summary>
    /// Filled once by initBoltData and searched by Type plus Festigkeitsklasse. As with the Muffe
    /// list, a found entry is wrapped in a new CBolt_Data before CalculateBolt writes to it.
    /// </summary>
    private readonly List<IBolt_Data> availableBolts = new List<IBolt_Data>();

    #region Properties

    /// <summary>
    /// Candidate catalogue that Calculate walks in list order. That order decides the order of
    /// SuitableResults and so which result becomes the default SuitableResults[0]. In the HUC
    /// branch, only the first entry with the matching Durchmesser is used.
    /// </summary>
    public List<IHSCB_Data> AvailableHSCB { get; set; } = new List<IHSCB_Data>();

    /// <summary>
    /// Cleared at the start of each Calculate and filled only with results whose IsFailed is false,
    /// except in the HUC branch, which adds its single result unconditionally.
    /// </summary>
    public List<IResultsHSCB> SuitableResults { get; set; } = new List<IResultsHSCB>();

    #endregion

    #region Constructors

    /// <summary>
    /// Wires the three worker events once per instance, then loads both lookup tables, so the
    /// tables are ready before any Start.
    /// </summary>
    public CalculationHSCB()
    {
      backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(backgroundWorker_DoWork);
      backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
      backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
      initMuffenData();
      initBoltData();
    }

    /// <summary>
    /// Chains to the parameterless constructor first, so handlers and tables are set up, then
    /// copies the given list into a new list. Later Add or Remove calls on the caller's list then
    /// do not change the candidate set.
    /// </summary>
    public CalculationHSCB(List<IHSCB_Data> avHSCB) : this()
    {
      AvailableHSCB = new List<IHSCB_Data>(avHSCB);
    }

    #endregion

    #region private Methods

    /// <summary>
    /// Reads every Muffenparameter element of Muffen.dat into availableMuffen. The thread culture
    /// is switched to invariant so Convert.ToSingle reads "." as the decimal separator whatever the
    /// user's locale is; under a culture that uses a comma, "2.5" would not be read as 2.5. An
    /// absent child element gives null, and Convert.ToSingle turns null into 0.
    /// </summary>
    private void initMuffenData()
    {
      try
      {
        var cult = System.Threading.Thread.CurrentThread.CurrentCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        availableMuffen.Clear();
        var dat = DataSet.DataSet.GetStream(@"Muffen.dat");
        var xmlParameter = XElement.Load(dat);
        // Only direct children of the root named Muffenparameter are read; the loop below keeps
        // their document order.
        var lst = from el in xmlParameter.Elements("Muffenparameter") select el;
        foreach (var el in lst)
        {
          // Each entry is created through the factory service, so the concrete IMuffen_Data type
          // is chosen outside this class.
          IMuffen_Data obj = ApplicationServices.getService<IFactoryService>().createMuff();
          obj.Durchmesser = Convert.ToSingle(el.Element("Durchmesser")?.Value);
          obj.Name = el.Element("Name")?.Value;
          obj.Schluesselweite = Convert.ToSingle(el.Element("Schluesselweite")?.Value);
          obj.Laenge = Convert.ToSingle(el.Element("Laenge")?.Value);
          obj.MaxZugkraft_N = Convert.ToSingle(el.Element("Zugkraft_N")?.Value);
          obj.MaxQuerkraft_V = Convert.ToSingle(el.Element("Querkraft_V")?.Value);
          availableMuffen.Add(obj);
        }

        System.Threading.Thread.CurrentThread.CurrentCulture = cult;
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Same pattern as initMuffenData for Bolt.dat and Schraubenparameter elements. The NRd and VRd
    /// values read into MaxZugkraft_N and MaxQuerkraft_V are overwritten whenever CalculateBolt
    /// runs on a bolt taken from this list.
    /// </summary>
    private void initBoltData()
    {
      try
      {
        var cult = System.Threading.Thread.CurrentThread.CurrentCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        availableBolts.Clear();
        var dat = DataSet.DataSet.GetStream(@"Bolt.dat");
        var xmlParameter = XElement.Load(dat);
        var lst = from el in xmlParameter.Elements("Schraubenparameter") select el;
        foreach (var el in lst)
        {
          IBolt_Data obj = ApplicationServices.getService<IFactoryService>().createBolt();
          obj.Type = el.Element("Type")?.Value;
          obj.Festigkeitsklasse = el.Element("Festigkeitsklasse")?.Value;
          obj.Name = el.Element("Name")?.Value;
          obj.Alpha_v = Convert.ToSingle(el.Element("Alpha_v")?.Value);
          obj.Zugfestigkeit_fub = Convert.ToSingle(el.Element("Zugfestigkeit_fub")?.Value);
          obj.SpannungsQuerschnitt_Asp = Convert.ToSingle(el.Element("Spannungsquerschnitt_Asp")?.Value);
          obj.MaxZugkraft_N = Convert.ToSingle(el.Element("NRd")?.Value);
          obj.MaxQuerkraft_V = Convert.ToSingle(el.Element("VRd")?.Value);
          availableBolts.Add(obj);
        }

        System.Threading.Thread.CurrentThread.CurrentCulture = cult;
      }
      catch (Exception)
      {
      }
    }

    #endregion


    #region BackgroundWorker overrides

    /// <summary>
    /// Returns immediately when a run is already active. Otherwise it marks the run busy, remembers
    /// the culture and any user HSCB, clears old state and raises the started event. It then blocks
    /// the caller until the worker stops or a cancellation is pending.
    /// </summary>
    public override void Start()
    {
      try
      {
        if (IsBusy)
        {
          return;
        }

        cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
        isBusy = true;
        isCanceled = false;
        // userHSCB is only refreshed here, and only for the HSQ type with a non-zero Durchmesser
        // and a non-empty UserSelection.
        if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSQ
            && Position.ResultsHSCB.HSCB.Durchmesser != 0 && Position.UserSelection != "")
        {
          userHSCB = new CHSCB_Data(Position.ResultsHSCB.HSCB);
        }
        // Clear and fireStarted run before RunWorkerAsync, so listeners see the reset state before
        // any progress arrives.
        Clear();
        fireStarted();
        backgroundWorker.RunWorkerAsync();
        // The wait loop keeps the calling thread inside Start. Invoking an empty delegate at
        // Background priority lets the dispatcher first run queued work of higher priority, such
        // as rendering, input and the worker's ProgressChanged and RunWorkerCompleted callbacks,
        // which are raised on the thread that started the worker. The loop ends when the worker is
        // no longer busy, or breaks as soon as CancellationPending is true.
        while (backgroundWorker.IsBusy)
        {
          if (!backgroundWorker.CancellationPending)
          {
            Application.Current.Dispatcher?.Invoke(DispatcherPriority.Background, new Action(delegate { }));
          }
          else
          {
            Debug.WriteLine("CancellationPending = TRUE");
            break;
          }
        }
      }
      catch (Exception ex)
      {
        // isBusy is reset here only when the worker is not running; when it is running,
        // RunWorkerCompleted resets it. The exception is logged together with the XML data of the
        // Position.
        if (!backgroundWorker.IsBusy)
          isBusy = false;
        IDataElementService dataService = ApplicationServices.getService<IDataElementService>();
        LogWriter.Write(ELogType.Error, ex, dataService.Root.GetDataXML(Position));
      }
    }

    #region -> Background Worker

    /// <summary>
    /// Runs on the worker thread: reports 5 percent, applies the caller's culture and UI culture,
    /// runs Calculate, then reports 80 and 100 percent. Each cancellation check sets e.Cancel and
    /// returns before the next stage.
    /// </summary>
    protected void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      try
      {
        backgroundWorker.ReportProgress(5);
        Thread.CurrentThread.CurrentCulture = cultureInfo;
        Thread.CurrentThread.CurrentUICulture = cultureInfo;

        if (backgroundWorker.CancellationPending)
        {
          e.Cancel = true;
          return;
        }

        if (backgroundWorker.CancellationPending)
        {
          e.Cancel = true;
          return;
        }

        // Calculate itself reports 15 percent, so listeners see 5, 15, 80 and 100 percent on a
        // full run.
        Calculate();

        backgroundWorker.ReportProgress(80);
        if (backgroundWorker.CancellationPending)
        {
          e.Cancel = true;
          return;
        }

        backgroundWorker.ReportProgress(100);
      }
      catch (Exception exception)
      {
        // A rethrown exception ends DoWork, and BackgroundWorker passes it to RunWorkerCompleted
        // as e.Error, where it is logged.
        throw new Exception(exception.Message, exception.InnerException);
      }
    }

    private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      fireProgressChanged(e);
    }

    /// <summary>
    /// Runs after each run, including failed or cancelled ones: it clears busy, sets isCleared to
    /// false so the next Calculate clears Position.ResultsHSCB, and raises the calculated event
    /// before any error is logged.
    /// </summary>
    private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      isBusy = false;
      isCleared = false;
      fireCalculated();

      if (e.Error != null)
      {
        IDataElementService dataService = ApplicationServices.getService<IDataElementService>();
        LogWriter.Write(ELogType.Error, e.Error, dataService.Root.GetDataXML(Position));
      }
    }

    #endregion


    /// <summary>
    /// Rebuilds SuitableResults and sets Position.ResultsHSCB. A return before the selection at the
    /// end leaves Position.ResultsHSCB cleared, or, in the HUC branch, set to the single result.
    /// </summary>
    private void Calculate()
    {
      try
      {
        // progress starts at the 5 percent already reported by DoWork; one step of 10 gives the 15
        // percent reported below.
        var dprogress = 10.0;
        var progress = 5.0;
        if (isCanceled) return;
        if (!isCleared) Position.ResultsHSCB.Clear();
        progress = progress + dprogress;

        backgroundWorker.ReportProgress((int) progress);

        SuitableResults.Clear();
        // The type is reset before any candidate is tried; the HUC branch may then replace
        // Position.ResultsHSCB with a new result.
        Position.ResultsHSCB.HSCB.Type = EHSCBType.Undefined;

        // HUC positions are not sized from the catalogue. The screw size picks one HSCB, and
        // CalculateDSTVConnection checks it against the DSTV geometry.
        if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HUC)
        {
          int dia = Position.HUC.ScrewM;
          // Screw sizes 24 and 27 both map to the Durchmesser 25 entry. This matches the reverse
          // mapping in the bolt lookups, where Durchmesser 25 is searched as "M27". For example,
          // ScrewM 27 gives dia 25, and the first AvailableHSCB with Durchmesser 25 is used; if
          // there is none, the method returns.
          if (dia == 24 || dia == 27) dia = 25;
          var results = ApplicationServices.getService<IFactoryService>().createResultsHSCB();
          var hscb = AvailableHSCB.FirstOrDefault(obj => obj.Durchmesser == dia);
          if (hscb == null) return;
          results.HSCB = new CHSCB_Data(hscb);
          results.HSCB.Material = Position.HUC.Material;
          results.HSCB.Finish = Position.HUC.CPSleeve;
          CalculateDSTVConnection(results);
          Position.ResultsHSCB = results;
          SuitableResults.Add(results);
          return;
        }

        // Each candidate is tried in up to three layouts: one row with the count derived from the
        // forces, the same with one more Zuggurt and Druckgurt item when the first passes, and two
        // rows.
        foreach (var obj in AvailableHSCB)
        {
          // For material "B500B NR", only the Durchmesser 12 and 14 entries are considered.
          if (obj.Durchmesser != 12 && obj.Durchmesser != 14 && Position.HUC.Material == "B500B NR")
          {
            continue;
          }


            var results = ApplicationServices.getService<IFactoryService>().createResultsHSCB();
          results.HSCB = new CHSCB_Data(obj);
          results.HSCB.Material = Position.HUC.Material;
          results.HSCB.Finish = Position.HUC.CPSleeve;
          results.VProofValues.AnzahlReihen = 1;
          // An AnzahlZuggurt of 0 tells CalculateErfMenge to derive the starting count from the
          // Zuggurt force instead of using a preset one.
          results.HSCB.AnzahlZuggurt = 0;
          CalculateHSCBConnection(results);
          if (!results.IsFailed)
          {
            SuitableResults.Add(results);
            var result2 = ApplicationServices.getService<IFactoryService>().createResultsHSCB();
            result2.HSCB = new CHSCB_Data(obj);
            result2.HSCB.Material = Position.HUC.Material;
            result2.HSCB.Finish = Position.HUC.CPSleeve;
            result2.VProofValues.AnzahlReihen = 1;
            // The second variant starts from the counts found for the first, each plus one. For
            // example, a first pass with 2 Zuggurt and 2 Druckgurt items gives a variant checked
            // with 3 and 3.
            result2.HSCB.AnzahlZuggurt = results.HSCB.AnzahlZuggurt + 1;
            result2.HSCB.AnzahlDruckgurt = results.HSCB.AnzahlDruckgurt + 1;
            CalculateHSCBConnection(result2);
            if (!result2.IsFailed) SuitableResults.Add(result2);
          }

          // A passing one-row solution with a single Zuggurt item skips the two-row variant for
          // this candidate; every other case goes on to try two rows.
          if (!results.IsFailed && results.HSCB.AnzahlZuggurt == 1)
          {
            continue;
          }

          var result3 = ApplicationServices.getService<IFactoryService>().createResultsHSCB();
          result3.HSCB = new CHSCB_Data(obj);
          result3.HSCB.Material = Position.HUC.Material;
          // With material "B500B NR", the two-row variant uses Finish "A4" instead of the CPSleeve
          // of the Position.
          result3.HSCB.Finish = Position.HUC.Material == "B500B NR" ? "A4" : Position.HUC.CPSleeve;
          result3.VProofValues.AnzahlReihen = 2;
          result3.HSCB.AnzahlZuggurt = 0;
          CalculateHSCBConnection(result3);
          // A two-row result is kept only when it passes and its AnzahlZuggurt is not 3.
          if (!result3.IsFailed && result3.HSCB.AnzahlZuggurt != 3) SuitableResults.Add(result3);
        }

        if (SuitableResults.Count <= 0) return;


        // With no UserSelection, the first suitable result wins. Otherwise the first result whose
        // SolutionName equals the selection is used, falling back to the first result when none
        // matches.
        if (Position.UserSelection == "")
            Position.ResultsHSCB = SuitableResults[0];
        else
        {
          var selection = SuitableResults.FirstOrDefault(obj => obj.SolutionName == Position.UserSelection);
          Position.ResultsHSCB = selection ?? SuitableResults[0];
        }
      }
      catch (Exception exception)
      {
        throw new Exception(exception.Message, exception.InnerException);
      }
    }

    /// <summary>
    /// Derives the Zuggurt and Druckgurt forces, lever arm and edge distances from the design
    /// loads, then the friction parts and the reduced and increased shear. Med is in kNmm and Ned
    /// in kN, so Med divided by a lever arm in mm gives kN. For example, Hc 300 and Y0 50 with one
    /// row give Z1 = 250 and StatischeHoehe_Z = 225.
    /// </summary>
    private void CalculateEinwirkungen(IResultsHSCB results)
    {
      var Z1 = Position.Geometry.Hc[Linear.mm] - Position.HUC.Y0[Linear.mm];
      var df = results.HSCB.Fusshoehe;
      if (results.VProofValues.AnzahlReihen == 2)
      {
        // With two rows, the lever arm is reduced by half the Fusshoehe. For example, Fusshoehe 40
        // turns Z1 = 250 into 230.
        Z1 -= df / 2;
      }

      var med = Position.DesignLoad.Med[PointMoment.kNmm];
      var ned = Position.DesignLoad.Ned[Pointload.kN];
      var Hc = Position.Geometry.Hc[Linear.mm];
      // The eccentricity is |Med / Ned| only for a positive Ned; zero or negative Ned gives 0,
      // which also avoids dividing by zero.
      results.VProofValues.Ausmitte_Ea = Position.DesignLoad.Ned[Pointload.kN] > 0
          ? Math.Abs(Position.DesignLoad.Med[PointMoment.kNmm] / Position.DesignLoad.Ned[Pointload.kN])
          : 0;
      results.VProofValues.StatischeHoehe_Z = Z1 * 0.9;
      results.VProofValues.Randabstand_Zs1 = results.VProofValues.AnzahlReihen == 2
          ? Hc / 2 - Position.HUC.Y0[Linear.mm] - df / 2
          : Hc / 2 - Position.HUC.Y0[Linear.mm];
      results.VProofValues.Randabstand_Zs2 = Hc / 2 - Position.HUC.U0[Linear.mm];
      results.VProofValues.MuffenstaebeUntenAenderbar = true;
      results.VProofValues.Druckgurtkraft_Zed = 0;

      // For HUC, ned is forced to 0, so only the ned == 0 branches below can run. IH3 and IH4 take
      // the mean of two bolt-row lever arms from the DSTV data, and V1 and V2 take one lever arm
      // measured to e3. Ausmitte_Ea was already computed above from the real Ned.
      if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HUC)
      {
        ned = 0;
        var hscbType = Position.HUC.DstvTyp;
        if (hscbType == EDSTVTyp.IH3 || hscbType == EDSTVTyp.IH4)
        {
          var Z12 = results.DSTV.Hc - results.DSTV.u1 - results.DSTV.tf / 2.0 - results.DSTV.e4;
          var Z13 = results.DSTV.Hc - results.DSTV.u1 - results.DSTV.tf / 2.0 - results.DSTV.e4 - results.DSTV.e3;
          results.VProofValues.StatischeHoehe_Z = (Z12 + Z13) / 2;
        }
        else if (hscbType == EDSTVTyp.V1 || hscbType == EDSTVTyp.V2)
        {
          var Z1x = results.DSTV.Hc - results.DSTV.u1 - results.DSTV.tf / 2 - results.DSTV.e3;
          results.VProofValues.StatischeHoehe_Z = Z1x;
        }

        // End-plate types after IH4 carry no moment in this calculation.
        if (Position.HUC.DstvTyp > EDSTVTyp.IH4) med = 0;
      }

      // The branch is chosen on Position.DesignLoad.Med, not on the local med. For example, a type
      // after IH4 with non-zero Med lands in the ned == 0 case with med = 0, which gives zero
      // Zuggurt and Druckgurt forces.
      if (Math.Abs(Position.DesignLoad.Med[PointMoment.kNmm]) > 0)
      {
        if (ned > 0)
        {
          // Beyond Randabstand_Zs1, both forces come from the lever arm. Within it, Ned is split
          // between the two edges by lever rule. For example, Ned 100, Zs1 = Zs2 = 100 and Ea 20
          // give Zed1 = 100·120/200 = 60 and Zed2 = 100·80/200 = 40, and
          // MuffenstaebeUntenAenderbar becomes false.
          if (results.VProofValues.Ausmitte_Ea > results.VProofValues.Randabstand_Zs1)
          {
            results.VProofValues.Zuggurtkraft_Zed = med / results.VProofValues.StatischeHoehe_Z +
                                                    ned * (0.5 * Hc - 0.1 * Z1) / results.VProofValues.StatischeHoehe_Z;
            results.VProofValues.Druckgurtkraft_Ded = med / results.VProofValues.StatischeHoehe_Z -
                                                      ned * (Z1 - 0.5 * Hc) / results.VProofValues.StatischeHoehe_Z;
          }
          else
          {
            var Zed1 = ned * (results.VProofValues.Randabstand_Zs2 + results.VProofValues.Ausmitte_Ea) /
                       (results.VProofValues.Randabstand_Zs1 + results.VProofValues.Randabstand_Zs2);
            var Zed2 = ned * (results.VProofValues.Randabstand_Zs1 - results.VProofValues.Ausmitte_Ea) /
                       (results.VProofValues.Randabstand_Zs1 + results.VProofValues.Randabstand_Zs2);
            results.VProofValues.Zuggurtkraft_Zed = Zed1;
            results.VProofValues.Druckgurtkraft_Zed = Zed2;
            results.VProofValues.Druckgurtkraft_Ded = 0;
            results.VProofValues.MuffenstaebeUntenAenderbar = false;
          }
        }
        else if (ned < 0)
        {
          results.VProofValues.Zuggurtkraft_Zed = med / results.VProofValues.StatischeHoehe_Z +
                                                  ned * (0.5 * Hc - 0.1 * Z1) / results.VProofValues.StatischeHoehe_Z;
          results.VProofValues.Druckgurtkraft_Ded = med / results.VProofValues.StatischeHoehe_Z -
                                                    ned * (Z1 - 0.5 * Hc) / results.VProofValues.StatischeHoehe_Z;
          // A negative Ned can push the Zuggurt force below zero; it is then clamped to 0, and
          // MuffenstaebeUntenAenderbar is set to false.
          if (results.VProofValues.Zuggurtkraft_Zed < 0)
          {
            results.VProofValues.Zuggurtkraft_Zed = 0;
            results.VProofValues.MuffenstaebeUntenAenderbar = false;
          }
        }
        else
        {
          results.VProofValues.Zuggurtkraft_Zed = med / results.VProofValues.StatischeHoehe_Z;
          results.VProofValues.Druckgurtkraft_Ded = results.VProofValues.Zuggurtkraft_Zed;
        }
      }
      else
      {
        // With no moment, a positive Ned is split by the same lever rule without eccentricity. For
        // example, Zs1 = 100 and Zs2 = 150 give 60 percent of Ned to the Zuggurt and 40 percent to
        // the Druckgurt. A negative Ned goes wholly into Druckgurtkraft_Ded as a positive value.
        if (ned > 0)
        {
          var Zed1 = ned * results.VProofValues.Randabstand_Zs2 /
                     (results.VProofValues.Randabstand_Zs1 + results.VProofValues.Randabstand_Zs2);
          var Zed2 = ned * results.VProofValues.Randabstand_Zs1 /
                     (results.VProofValues.Randabstand_Zs1 + results.VProofValues.Randabstand_Zs2);
          results.VProofValues.Zuggurtkraft_Zed = Zed1;
          results.VProofValues.Druckgurtkraft_Zed = Zed2;
          results.VProofValues.Druckgurtkraft_Ded = 0;
        }
        else if (ned < 0)
        {
          results.VProofValues.Zuggurtkraft_Zed = 0;
          results.VProofValues.Druckgurtkraft_Ded = -ned;
        }
        else
        {
          results.VProofValues.Zuggurtkraft_Zed = 0;
          results.VProofValues.Druckgurtkraft_Ded = 0;
        }

        results.VProofValues.MuffenstaebeUntenAenderbar = false;
      }

      //Reibungsanteil

      var mu_inf = Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HUC ? 0 : 0.1;
      // The lower friction coefficient is 0 for HUC and 0.1 otherwise, and it counts only when
      // FrictionInclude is set. The upper coefficient of 0.2 always applies. For example, Ded 200
      // and Ved 50 give Vfredinf = max(50 − 20, 0) = 30 and Vfredsup = 50 + 40 = 90.
      var mu_sup = 0.2;

      results.VProofValues.Reibungsanteil_Vfredinf =
          Position.HUC.FrictionInclude ? Math.Abs(results.VProofValues.Druckgurtkraft_Ded * mu_inf) : 0;
      results.VProofValues.Reibungsanteil_Vfredsup = Math.Abs(results.VProofValues.Druckgurtkraft_Ded * mu_sup);

      //reduzierte Querkraft
      results.VProofValues.Querkraft_Vfredinf =
          Math.Max(Position.DesignLoad.Ved[Pointload.kN] - results.VProofValues.Reibungsanteil_Vfredinf, 0);
      results.VProofValues.Querkraft_Vfredsup =
          Position.DesignLoad.Ved[Pointload.kN] + results.VProofValues.Reibungsanteil_Vfredsup;
    }

    /// <summary>
    /// Finds the Zuggurt and Druckgurt counts for one result. It first grows the counts until the
    /// bar capacity MaxZugkraft_Frd covers the larger per-item force, then until CalculateBolt
    /// passes, then until CalculateMuffe passes. It stores the final counts, bolt and Muffe data,
    /// and runs the column and anchorage checks. Every growth step adds one to each count, and a
    /// second-row item as well when there are two rows.
    /// </summary>
    private void CalculateErfMenge(IResultsHSCB results)
    {
      var anzZuggurt = results.HSCB.AnzahlZuggurt;
      // Bar capacity = d²·π/4 · fyk/gammaS / 1000. For example, d = 20 with fyk/gammaS = 435 gives
      // 314.16 · 435 / 1000 ≈ 136.7.
      results.HSCB.MaxZugkraft_Frd = Math.Pow(results.HSCB.Durchmesser, 2) * Math.PI / 4 *
                                     (results.VCALPAR.fyk / gammaS) / 1000;
      if (results.HSCB.AnzahlZuggurt == 0)
      {
        // The starting count is the Zuggurt force divided by the bar capacity, rounded up, with a
        // minimum of 1. For example, 300 / 136.7 = 2.2 gives 3.
        anzZuggurt = (int) Math.Ceiling(results.VProofValues.Zuggurtkraft_Zed / results.HSCB.MaxZugkraft_Frd);
        anzZuggurt = Math.Max(1, anzZuggurt);
      }


      var anzZugVorh = anzZuggurt;
      var anzZugBlockVorh = 0;
      var anzuDruckVorh = anzZuggurt;
      // With two rows, the count is split into two rows of ceil(count/2) items each. For example,
      // 3 gives n = 1 and remainder 1, so each row gets 2 items, 4 in total.
      if (results.VProofValues.AnzahlReihen == 2)
      {
        var n = Math.DivRem(anzZuggurt, 2, out var reminder);
        var reihenAnzahl = n + reminder;
        n += reminder;
        anzuDruckVorh = reihenAnzahl;
        anzZugVorh = reihenAnzahl;
        anzZugBlockVorh = n;
      }

      // Upper limit on items across Bc, leaving 1.2 hole diameters at each edge. For example, Bc
      // 300, Lochdurchmesser 22 and AchsAbstand 80 give floor(247.2 / 80) = 3.
      var anzGrenz =
          (int) Math.Floor((Position.Geometry.Bc[Linear.mm] - 1.2 * results.HSCB.Lochdurchmesser * 2) /
                           results.HSCB.AchsAbstand);

      results.HSCB.Nachweis = false;
      // Each pass compares the larger of the Zuggurt force per tension item and the Druckgurt
      // force per Druckgurt item with the bar capacity. Once the count exceeds anzGrenz + 1, the
      // method returns at once and skips the bolt, Muffe and later checks.
      while (!results.HSCB.Nachweis)
      {
        var vorhZugkraft_N = Math.Max(
            results.VProofValues.Zuggurtkraft_Zed / (anzZugVorh + anzZugBlockVorh),
            results.VProofValues.Druckgurtkraft_Zed / anzuDruckVorh);

        if (results.HSCB.MaxZugkraft_Frd < vorhZugkraft_N)
        {
          anzZugVorh++;
          anzuDruckVorh++;
          if (results.VProofValues.AnzahlReihen == 2) anzZugBlockVorh++;
        }
        else
          results.HSCB.Nachweis = true;

        if (anzZugVorh > anzGrenz + 1)
        {
          return;
        }
      }

      // Durchmesser 25 is searched as "M27", as in Calculate; every other Durchmesser d is
      // searched as "M" followed by d.
      var sM = results.HSCB.Durchmesser != 25 ? $"M{results.HSCB.Durchmesser}" : "M27";
      // ScrewClass "A4-70" becomes "A70" and matches Festigkeitsklasse "FA70" or "A70". A null
      // ScrewClass can only match an empty Festigkeitsklasse, or "F".
      var screwclass = Position.ConstructiveSpec.ScrewClass?.Replace("A4-", "A");
      var bolt = availableBolts.FirstOrDefault(obj => obj.Type == sM
                                                      && (obj.Festigkeitsklasse == "F" + screwclass || obj.Festigkeitsklasse == (screwclass ?? "")));
      // With no matching bolt, the method ends here; BoltData and MuffenData keep their previous
      // values, and Nachweis keeps the value from the loop above.
      if (bolt == null) return;
      var nextBolt = new CBolt_Data(bolt) {NachweisB = false};
      var dia = results.HSCB.Durchmesser != 25 ? results.HSCB.Durchmesser : 27;
      // The betaP factor is min(9d / (8d + 3·TP), 1), with 27 used for Durchmesser 25. For
      // example, d = 20 and TP = 10 give 180/190 ≈ 0.947.
      var betaP = Math.Min(9.0 * dia / (8.0 * dia + 3.0 * Position.Geometry.TP[Linear.mm]), 1.0);
      nextBolt.BetaP = betaP;

      // The bolt loop keeps the counts found so far and raises them until the interaction check
      // passes. The shear is shared over all items of both kinds. It stops without passing once
      // anzZugVorh exceeds anzGrenz, one less than the limit of the first loop.
      while (!nextBolt.NachweisB)
      {
        nextBolt.VorhZugkraft_N = Math.Max(results.VProofValues.Zuggurtkraft_Zed / (anzZugVorh + anzZugBlockVorh),
            results.VProofValues.Druckgurtkraft_Zed / anzuDruckVorh);
        nextBolt.VorhQuerkraft_V = results.VProofValues.Querkraft_Vfredinf / (anzZugVorh + anzZugBlockVorh + anzuDruckVorh);
        CalculateBolt(nextBolt);
        if (!nextBolt.NachweisB)
        {
          anzZugVorh++;
          anzuDruckVorh++;
          if (results.VProofValues.AnzahlReihen == 2) anzZugBlockVorh++;
        }

        if (anzZugVorh > anzGrenz)
        {
          break;
        }
      }

      // Design limits with the /10 scaling that CalculateBolt applies, in the units of the forces.
      nextBolt.Grenzzugkraft = K2 * nextBolt.Zugfestigkeit_fub / gammaM2 * nextBolt.SpannungsQuerschnitt_Asp / 10;
      nextBolt.GrenzAbscherkraft = nextBolt.Alpha_v * nextBolt.Zugfestigkeit_fub / gammaM2 * nextBolt.SpannungsQuerschnitt_Asp / 10;



      // Muffe entries are named "D" followed by the Durchmesser, for example "D20"; without a
      // matching entry, the method ends before the counts are stored.
      var muff = availableMuffen.FirstOrDefault(obj => obj.Name == $"D{results.HSCB.Durchmesser}");
      if (muff == null) return;
      var nextMuffe = new CMuffen_Data(muff) {NachweisB = false};
      while (!nextMuffe.NachweisB)
      {
        nextMuffe.VorhZugkraft_N = Math.Max(results.VProofValues.Zuggurtkraft_Zed / (anzZugVorh + anzZugBlockVorh),
            results.VProofValues.Druckgurtkraft_Zed / anzuDruckVorh);
        nextMuffe.VorhQuerkraft_V = results.VProofValues.Querkraft_Vfredinf / (anzZugVorh + anzZugBlockVorh + anzuDruckVorh);
        CalculateMuffe(nextMuffe);
        if (!nextMuffe.NachweisB)
        {
          anzZugVorh++;
          anzuDruckVorh++;
          if (results.VProofValues.AnzahlReihen == 2) anzZugBlockVorh++;
        }

        if (anzZugVorh > anzGrenz)
        {
          break;
        }
      }

      // The counts reached by the last loop become final, and the per-item forces are recomputed
      // from them, so the stored bolt and Muffe data match these counts, not the counts of an
      // intermediate pass.
      results.HSCB.AnzahlZuggurt = anzZugVorh + anzZugBlockVorh;
      results.HSCB.AnzahlDruckgurt = anzuDruckVorh;

      results.VProofValues.VorhZugkraft_N = Math.Max(
          results.VProofValues.Zuggurtkraft_Zed / results.HSCB.AnzahlZuggurt,
          results.VProofValues.Druckgurtkraft_Zed / results.HSCB.AnzahlDruckgurt);
      results.VProofValues.VorhQuerkraft_V = results.VProofValues.Querkraft_Vfredinf / (anzZugVorh + anzZugBlockVorh + anzuDruckVorh);

      nextBolt.VorhZugkraft_N = Math.Max(results.VProofValues.Zuggurtkraft_Zed / results.HSCB.AnzahlZuggurt,
          results.VProofValues.Druckgurtkraft_Zed / results.HSCB.AnzahlDruckgurt);
      nextBolt.VorhQuerkraft_V = results.VProofValues.Querkraft_Vfredinf / (results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt);
      CalculateBolt(nextBolt);
      results.BoltData = nextBolt;

      nextMuffe.VorhZugkraft_N = Math.Max(results.VProofValues.Zuggurtkraft_Zed / results.HSCB.AnzahlZuggurt,
          results.VProofValues.Druckgurtkraft_Zed / results.HSCB.AnzahlDruckgurt);
      nextMuffe.VorhQuerkraft_V = results.VProofValues.Querkraft_Vfredinf / (results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt);
      CalculateMuffe(nextMuffe);
      nextMuffe.MaxQuerkraftWiderstand_V = nextBolt.GrenzAbscherkraft;
      // The Muffe shear resistance is the bolt shear limit reduced by √(1 − (N/Nlim)²). For
      // example, a ratio of 0.6 leaves 0.8 of the limit. A ratio above 1 makes Math.Sqrt return
      // NaN.
      nextMuffe.ZugMaxQuerkraftWiderstand_V =
          nextMuffe.MaxQuerkraftWiderstand_V * Math.Sqrt(1 - Math.Pow(nextMuffe.VorhZugkraft_N / nextBolt.Grenzzugkraft, 2));
      results.MuffenData = nextMuffe;

      var bc = Position.Geometry.Bc[Linear.mm];
      var tc = Position.Geometry.TC[Linear.mm];

      // For example, a TC of 10 gives t4 = 80 and t14 = min(140, 200) = 140.
      var t4 = 4 * tc + 40;
      var t14 = Math.Min(14 * tc, 200);
      var zuggurtDist = CaculateAxisDistX(results, anzZugVorh + anzZugBlockVorh);
      // When the largest spacing is checked, a spacing above t14, or a single item on a plate
      // wider than 2·t4, adds items until CaculateAxisDistX gives at most t14. Forces, bolt and
      // Muffe are then recomputed for the new counts exactly as above.
      if (Position.HUC.CheckMaxHoleDist)
      {
        if ((zuggurtDist == 0 && bc / 2.0 > t4) || (Math.Floor(zuggurtDist) >= results.HSCB.AchsAbstand
                                                    && zuggurtDist > t14))
        {
          zuggurtDist = t14 + 1;
          while (zuggurtDist > t14)
          {
            anzZugVorh++;
            anzuDruckVorh++;
            if (results.VProofValues.AnzahlReihen == 2) anzZugBlockVorh++;
            zuggurtDist = CaculateAxisDistX(results, anzZugVorh + anzZugBlockVorh);
          }

          results.HSCB.AnzahlZuggurt = anzZugVorh + anzZugBlockVorh;
          results.HSCB.AnzahlDruckgurt = anzuDruckVorh;

          results.VProofValues.VorhZugkraft_N = Math.Max(
              results.VProofValues.Zuggurtkraft_Zed / results.HSCB.AnzahlZuggurt,
              results.VProofValues.Druckgurtkraft_Zed / results.HSCB.AnzahlDruckgurt);
          results.VProofValues.VorhQuerkraft_V = results.VProofValues.Querkraft_Vfredinf / (anzZugVorh + anzZugBlockVorh + anzuDruckVorh);

          nextBolt.VorhZugkraft_N = Math.Max(results.VProofValues.Zuggurtkraft_Zed / results.HSCB.AnzahlZuggurt,
              results.VProofValues.Druckgurtkraft_Zed / results.HSCB.AnzahlDruckgurt);
          nextBolt.VorhQuerkraft_V = results.VProofValues.Querkraft_Vfredinf / (results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt);
          CalculateBolt(nextBolt);
          results.BoltData = nextBolt;

          nextMuffe.VorhZugkraft_N = Math.Max(results.VProofValues.Zuggurtkraft_Zed / results.HSCB.AnzahlZuggurt,
              results.VProofValues.Druckgurtkraft_Zed / results.HSCB.AnzahlDruckgurt);
          nextMuffe.VorhQuerkraft_V =
              results.VProofValues.Querkraft_Vfredinf / (results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt);
          CalculateMuffe(nextMuffe);
          nextMuffe.MaxQuerkraftWiderstand_V = nextBolt.GrenzAbscherkraft;
          nextMuffe.ZugMaxQuerkraftWiderstand_V = nextMuffe.MaxQuerkraftWiderstand_V *
                                                  Math.Sqrt(1 - Math.Pow(nextMuffe.VorhZugkraft_N / nextBolt.Grenzzugkraft, 2));
          results.MuffenData = nextMuffe;
        }
      }

      // Required column width comes from GetRequiredBcol and required depth from HColMin. Double
      // corbels use NachweisSD and stop on failure; other cases use NachweisSH, plus NachweisSB
      // for a column head connection.
      results.VProofValues.ReqColumnBreite = GetRequiredBcol(results.HSCB, results.VProofValues.AnzahlReihen, 0);
      results.VProofValues.ReqColumnTiefe = results.HSCB.HColMin;
      if (Position.ConstructiveSpec.IsDoubleCorbel)
      {
        NachweisSD(results.VCALPAR, results.HSCB, Position.Geometry.TP[Linear.mm], results.VProofValues);
        if (!results.HSCB.Nachweis) return;
      }
      else
        NachweisSH(results.VCALPAR, results.HSCB, Position.Geometry.TP[Linear.mm], results.VProofValues);

      if (results.VCALPAR.IsColumnHeadConnection && !Position.ConstructiveSpec.IsDoubleCorbel)
      {
        NachweisSB(results.VCALPAR, results.HSCB, Position.Geometry.TP[Linear.mm], results.VProofValues,15);
      }


      // NachweisS is considered only when the required anchorage plus Muffenlaenge is shorter than
      // TatStablaengeSH, the type is not HSQ, and the connection is not at the column head.
      var nachSNotNecessary = (results.VProofValues.ReqVerankerungslaengeS + results.HSCB.Muffenlaenge) /
                              results.VProofValues.TatStablaengeSH < 1 && results.HSCB.Type != EHSCBType.HSQ &&
                              !results.VCALPAR.IsColumnHeadConnection;
      // A passing result for which NachweisS is needed ends here unless the plus version is
      // enabled. With the plus version enabled, NachweisS runs only when the condition above
      // holds, and a failed non-HSQ single corbel then gets NachweisSB.
      if (results.HSCB.Nachweis && !nachSNotNecessary)
      {
        if (!IsPlusVersionEnabled) return;
      }

      if (nachSNotNecessary && IsPlusVersionEnabled)
        NachweisS(results.VCALPAR, results.HSCB, Position.Geometry.TP[Linear.mm], results.VProofValues);
      if (!results.HSCB.Nachweis && results.HSCB.Type != EHSCBType.HSQ && !Position.ConstructiveSpec.IsDoubleCorbel)
      {
        NachweisSB(results.VCALPAR, results.HSCB, Position.Geometry.TP[Linear.mm], results.VProofValues,15);
      }
    }

    /// <summary>
    /// Bolt check: limits are K2·fub·Asp/gammaM2/10 for tension and Alpha_v·fub·Asp/gammaM2/10 for
    /// shear, stored as float, and the check passes when (N/NRd)² + (V/(betaP·VRd))² ≤ 1. For
    /// example, ratios of 0.6 and 0.7 give 0.36 + 0.49 = 0.85, which passes. VorhZugkraft_N,
    /// VorhQuerkraft_V and BetaP must be set before the call.
    /// </summary>
    public bool CalculateBolt(IBolt_Data bolt)
    {
      //BKMR-7.1-1-7.7
      bolt.MaxZugkraft_N = (float) (K2 * bolt.Zugfestigkeit_fub * bolt.SpannungsQuerschnitt_Asp / gammaM2 / 10);

      //BKMR-7.1-1-7.6
      bolt.MaxQuerkraft_V = (float) (bolt.Alpha_v * bolt.Zugfestigkeit_fub * bolt.SpannungsQuerschnitt_Asp / gammaM2 / 10);

      //BKMR-7.1-1-7.4
      bolt.Nachweis = Math.Pow((bolt.VorhZugkraft_N / bolt.MaxZugkraft_N), 2) +
                      Math.Pow(bolt.VorhQuerkraft_V / (bolt.BetaP * bolt.MaxQuerkraft_V), 2);
      bolt.NachweisB = bolt.Nachweis <= 1.0D;
      return bolt.NachweisB;
    }

    /// <summary>
    /// Muffe check from its plastic values Nij_pl_Rd and Mij_pl_Rd, its Lamda, and the VorhMoment_M
    /// already on the object. For example, M = 0 gives MaxZugkraft_N = Nij_pl_Rd, and N = Npl/2
    /// gives MaxMoment_M = sin(π/4)·Mpl ≈ 0.707·Mpl. The shear limit divides by e^(−π/4)·sin(π/4) ≈
    /// 0.322.
    /// </summary>
    public bool CalculateMuffe(IMuffen_Data muff)
    {
      // BKMR-7.1-1-7.14
      muff.MaxZugkraft_N = (1.0 - 2.0 / Math.PI * Math.Asin(muff.VorhMoment_M / muff.Mij_pl_Rd)) * muff.Nij_pl_Rd;

      //BKMR-7.1-1-7.15
      muff.MaxMoment_M = Math.Sin(Math.PI / 2.0 * (1.0 - muff.VorhZugkraft_N / muff.Nij_pl_Rd)) * muff.Mij_pl_Rd;

      //BKMR-7.1-1-7.16
      muff.MaxQuerkraft_V = muff.MaxMoment_M * muff.Lamda /
                            (Math.Pow(Math.E, -Math.PI / 4) * Math.Sin(Math.PI / 4));

      // Either load above its reduced limit fails at once: the pass flag is cleared, and Nachweis
      // keeps its previous value.
      if (muff.VorhZugkraft_N > muff.MaxZugkraft_N || muff.VorhQuerkraft_V > muff.MaxQuerkraft_V)
        return muff.NachweisB = false;

      //BKMR-7.1-1-7.13
      muff.Nachweis = muff.VorhZugkraft_N / muff.Nij_pl_Rd + 2.0 / Math.PI *
          Math.Asin(muff.VorhMoment_M / muff.Mij_pl_Rd);
      // The final check value is N/Npl + (2/π)·asin(M/Mpl); with no moment it is just N/Npl, so
      // for example N = 0.8·Npl passes with 0.8.
      muff.NachweisB = muff.Nachweis <= 1.0D;
      return muff.NachweisB;
    }

    /// <summary>
    /// Interpolates the Muffe limits from the table. st1 is the first entry with the same Name
    /// whose MaxZugkraft_N is at most the acting tension, and st3 the first whose MaxQuerkraft_V is
    /// at most the acting shear. Failure on either lookup sets Nachweis to infinity.
    /// </summary>
    public bool CalculateMuffe_Interpolation(IMuffen_Data muff)
    {
      //N_1_2_3
      var st1 = availableMuffen.FirstOrDefault(obj => obj.Name == muff.Name && obj.MaxZugkraft_N <= muff.VorhZugkraft_N);
      if (st1 == null) return false;
      double stZug1 = st1.MaxZugkraft_N;
      double stV1 = st1.MaxQuerkraft_V;
      if (muff.VorhQuerkraft_V > stV1)
      {
        muff.Nachweis = Double.PositiveInfinity;
        muff.NachweisB = false;
        return false;
      }

      var st3 = availableMuffen.FirstOrDefault(obj => obj.Name == muff.Name && muff.VorhQuerkraft_V >= obj.MaxQuerkraft_V);
      if (st3 == null)
      {
        muff.Nachweis = Double.PositiveInfinity;
        muff.NachweisB = false;
        return false;
      }

      var stZug3 = st3.MaxZugkraft_N;
      var stV3 = st3.MaxQuerkraft_V;

      // Linear limit between the two table points. For example, st1 (N 10, V 50), st3 (N 40, V 20)
      // and acting N 25 give vGrenz = 50 − (15/30)·30 = 35. Acting V 30 then gives NGrenz = 40 −
      // (10/30)·30 = 30. An excess above vGrenz larger than epsilon returns false and leaves
      // Nachweis and NachweisB unchanged.
      var vGrenz = stV1 - ((muff.VorhZugkraft_N - stZug1) / (stZug3 - stZug1)) * (stV1 - stV3);
      if (muff.VorhQuerkraft_V - vGrenz > epsilon) return false;
      //N_G_V_Q
      var NGrenz = stZug3 - ((muff.VorhQuerkraft_V - stV3) / (stV1 - stV3)) * (stZug3 - stZug1);
      muff.MaxZugkraft_N = NGrenz;
      muff.MaxQuerkraft_V = vGrenz;

      //BKMR-7.1-1-7.13
      muff.Nachweis = muff.VorhZugkraft_N / muff.MaxZugkraft_N + 2.0 / Math.PI *
          Math.Asin(muff.VorhMoment_M / muff.Mij_pl_Rd);
      muff.NachweisB = muff.Nachweis <= 1.0D;
      return muff.NachweisB;
    }

    /// <summary>
    /// Returns the spacing of the outer-row items across Bc, or 0 for one item or fewer, and writes
    /// MinA11 into VProofValues as a side effect. Point placement in CalculateHSCBConnection reads
    /// that value. With two rows, only ceil(count/2) items lie in the outer row; for example, a
    /// count of 5 gives 3.
    /// </summary>
    public double CaculateAxisDistX(IResultsHSCB results, int anzZugVorh)
    {
      if (anzZugVorh <= 1)
        return 0;
      var b = Position.Geometry.Bcol[Linear.mm];
      var a = Position.Geometry.Bc[Linear.mm];
      // of1 is the plate offset from one column edge (centred, or R1), and d1 the offset from the
      // other edge. For example, Bcol 400 and Bc 300, centred, give 50 on both sides.
      var of1 = Position.HUC.IsFPMittig ? (b - a) / 2 : Position.HUC.R1[Linear.mm];
      var d1 = b - a - of1;
      var d = results.HSCB.Durchmesser;
      var cv = results.VCALPAR.CvBst;
      var dsw = Math.Max(Position.ConstructiveSpec.Dsw[Linear.mm], (double) results.HSCB.BuegelDiameter);
      var dsl = Math.Max(Position.ConstructiveSpec.ColReDs[Linear.mm], results.HSCB.DslEdge);

      // The edge distance from the near column edge is the largest of RandabstandBeton, of1 plus
      // 1.2 hole diameters, the MinRandabstand for a bend ratio of 10 or 15 on HSB, cover plus
      // half the Fussbreite, and cover plus dsl, dsw and half the bar. The result is rounded up to
      // whole millimetres.
      var rTemp = Math.Max((double) results.HSCB.RandabstandBeton, of1 + 1.2 * results.HSCB.Lochdurchmesser);
      if (results.HSCB.Type == EHSCBType.HSB)
      {
        if (Math.Abs(results.VProofValues.Biegrollendurchmesser / results.HSCB.Durchmesser - 10.0) < epsilon)
          rTemp = Math.Max((double) results.HSCB.MinRandabstand10ds, rTemp);
        if (Math.Abs(results.VProofValues.Biegrollendurchmesser / results.HSCB.Durchmesser - 15.0) < epsilon)
          rTemp = Math.Max((double) results.HSCB.MinRandabstand15ds, rTemp);
      }

      rTemp = Math.Max(rTemp, cv + results.HSCB.Fussbreite / 2.0f);
      rTemp = Math.Max(rTemp, cv + dsl + dsw + d / 2.0d);
      rTemp = Math.Ceiling(rTemp);

      // The same rule applied from the opposite column edge, using d1 in place of of1.
      var rTemp43 = Math.Max((double) results.HSCB.RandabstandBeton, d1 + 1.2 * results.HSCB.Lochdurchmesser);
      if (results.HSCB.Type == EHSCBType.HSB)
      {
        if (Math.Abs(results.VProofValues.Biegrollendurchmesser / results.HSCB.Durchmesser - 10.0) < epsilon)
          rTemp43 = Math.Max((double) results.HSCB.MinRandabstand10ds, rTemp43);
        if (Math.Abs(results.VProofValues.Biegrollendurchmesser / results.HSCB.Durchmesser - 15.0) < epsilon)
          rTemp43 = Math.Max((double) results.HSCB.MinRandabstand15ds, rTemp43);
      }

      rTemp43 = Math.Max(rTemp43, cv + results.HSCB.Fussbreite / 2f);
      rTemp43 = Math.Max(rTemp43, cv + dsl + dsw + d / 2.0d);
      rTemp43 = Math.Ceiling(rTemp43);

      // The larger requirement, converted to a distance from the plate edge, governs both sides.
      // For example, rTemp 95 with of1 50 and rTemp43 80 with d1 50 give MinA11 = 45.
      results.VProofValues.MinA11 = Math.Max(rTemp - of1, rTemp43 - d1);


      var anzAussen = anzZugVorh;
      if (results.VProofValues.AnzahlReihen == 2)
      {
        var n = Math.DivRem(anzZugVorh, 2, out var reminder);
        anzAussen = n + reminder;
        n += reminder;
      }

      // The spacing spreads the items evenly between the two MinA11 edges. For example, Bc 300,
      // MinA11 50 and 3 items give (300 − 100)/2 = 100.
      return (anzAussen == 1) ? 0 : (a - 2 * results.VProofValues.MinA11) / (anzAussen - 1);
    }

    /// <summary>
    /// Checks one catalogue HSCB in the layout preset on results. It rejects geometry that cannot
    /// hold it, runs the force and count sizing, places the Zuggurt points along the plate, applies
    /// any matching user positions, and finishes with the inherited bearing, punching, concrete and
    /// reinforcement checks. Each early rejection sets Nachweis to false and returns.
    /// </summary>
    private void CalculateHSCBConnection(IResultsHSCB results)
    {
      if (results == null) results = Position.ResultsHSCB;
      var bcol = Position.Geometry.Bcol[Linear.mm];
      var hcol = Position.Geometry.Hcol[Linear.mm];
      var bc = Position.Geometry.Bc[Linear.mm];
      var hc = Position.Geometry.Hc[Linear.mm];
      var tc = Position.Geometry.TC[Linear.mm];
      var of1 = Position.HUC.IsFPMittig ? (bcol - bc) / 2 : Position.HUC.R1[Linear.mm];
      var t1 = Position.Geometry.DeltaT[Linear.mm] + Position.Geometry.TP[Linear.mm];
      var l1 = Position.Geometry.L1col[Linear.mm];
      var cnom = Position.ConstructiveSpec.Cnom[Linear.mm];
      // An L2col from 0 up to below 200 mm rejects the candidate; 200 or more, and negative
      // values, pass this check.
      if (Position.Geometry.L2col[Linear.mm] < 200d && Position.Geometry.L2col[Linear.mm] >= 0)
      {
        results.HSCB.Nachweis = false;
        return;
      }

      results.VCALPAR.minDsLCol = results.HSCB.Durchmesser == 20 && results.HSCB.Type == EHSCBType.HSS
              ? results.HSCB.Laengsbewehrung
              : results.HSCB.DslEdge;
      var minDsLCol = results.VCALPAR.minDsLCol;
      // Minimum L1col is cnom + minDsLCol + d/2 − Y0, at least 5. For example, cnom 30, minDsLCol
      // 16, d 20 and Y0 50 give 6. A negative L1col skips the check.
      var l1Min = cnom + minDsLCol + 0.5 * results.HSCB.Durchmesser - Position.HUC.Y0[Linear.mm];
      l1Min = Math.Max(5, l1Min);
      if (l1 < l1Min && l1 >= 0)
      {
        results.AddMsg(EValidationMessageType.Error,
            EValidationMessageID.HSCBTyp_Wert_Muss_groeßer_sein,
            $"min. Lcol,1: {l1Min} mm");
        results.HSCB.Nachweis = false;
        return;
      }


      var u01 = Position.HUC.Y0[Linear.mm];
      var u02 = Position.HUC.U0[Linear.mm];
      var maxSchenkel = results.VProofValues.AnzahlReihen == 2
          ? hc - u02 - u01 - results.HSCB.Fusshoehe
          : hc - u02 - u01;
      // Here t14 and t4 both equal 4·TC + 40, while t14Max and t14Min equal min(14·TC, 200). The
      // edge factors of2 and of4 are 1.2, of14 is 2.2, and of144 is 2.4 hole diameters.
      var t14 = 4 * tc + 40;
      var of2 = 1.2 * results.HSCB.Lochdurchmesser;
      var t4 = 4 * tc + 40;
      var of4 = 1.2 * results.HSCB.Lochdurchmesser;
      var t14Max = Math.Min(14 * tc, 200);
      var of14 = 2.2 * results.HSCB.Lochdurchmesser;
      var t14Min = Math.Min(14 * tc, 200);
      var of144 = 2.4 * results.HSCB.Lochdurchmesser;
      // Y0 and U0 must meet the hole-edge minimum, and U0 must also meet Randabstand. When the
      // largest spacing is checked, Y0, U0 and the free height between them must stay within their
      // limits.
      if (u01 < of2 || u02 < results.HSCB.Randabstand || u02 < of2 ||
          (u01 > t14 && Position.HUC.CheckMaxHoleDist) ||
          (maxSchenkel > t14Max && Position.HUC.CheckMaxHoleDist) ||
          (u02 > t14 && Position.HUC.CheckMaxHoleDist))
      {
        results.HSCB.Nachweis = false;
        return;
      }

      // The height must hold both edge distances plus 2.2 hole diameters, plus the Fusshoehe for
      // two rows. For example, Y0 50, U0 50 and a hole of 22 need at least 148.4.
      var minSchenkel = results.VProofValues.AnzahlReihen == 2
          ? u01 + of14 + u02 + results.HSCB.Fusshoehe
          : u01 + of14 + u02;
      if (minSchenkel > hc)
      {
        results.HSCB.Nachweis = false;
        return;
      }


      var med = Position.DesignLoad.Med[PointMoment.kNmm];
      var ned = Position.DesignLoad.Ned[Pointload.kN];
      // CalculateModelParameter must run before fck, fyd, fbd and CvBst are read below.
      CalculateModelParameter(results.VCALPAR);
      results.VCALPAR.ApplicationTyp = EApplicationTyp.HSQ;
      var cv = results.VCALPAR.CvBst;
      var hk = hcol - cv - t1;

      // HColMin and BColMin overrides by concrete class; the fck < 20 and fck ≥ 35 cases for
      // Durchmesser 25 cannot both apply.
      if (results.VCALPAR.fck >= 40 && results.HSCB.Durchmesser == 20)
      {
        results.HSCB.BColMin = 240;
        results.HSCB.HColMin = 240;
      }

      if (results.VCALPAR.fck < 20 && results.HSCB.Durchmesser == 25)
      {
        results.HSCB.HColMin = 400;
      }

      if (results.VCALPAR.fck >= 35 && results.HSCB.Durchmesser == 25)
      {
        results.HSCB.HColMin = 300;
      }

      // The anchorage length is ds/4 · fyd/fbd. For example, ds 16 with fyd/fbd = 145 gives 580.
      // When it exceeds L1col − cnom, with L1col not negative, the connection counts as a column
      // head connection, and a two-row layout is then rejected.
      results.VCALPAR.lbrqdColL = results.VCALPAR.minDsLCol / 4 * results.VCALPAR.fyd / results.VCALPAR.fbd;
      results.VCALPAR.IsColumnHeadConnection = results.VCALPAR.lbrqdColL > (l1 - cnom) &&
                                               l1 >= 0;

      if (results.VCALPAR.IsColumnHeadConnection && results.VProofValues.AnzahlReihen >= 2)
      {
        results.HSCB.Nachweis = false;
        return;
      }

      // Forces must exist before CalculateErfMenge divides them over item counts; a failed sizing
      // ends the method here.
      CalculateEinwirkungen(results);
      CalculateErfMenge(results);

      if (!results.HSCB.Nachweis) return;
      // The computed spacing is kept when its floor reaches AchsAbstand and 2.4 hole diameters. It
      // is capped at t14Min when checking and then floored. Otherwise only a single item is
      // allowed, with spacing 0, if half of Bc is within t14 or no check is made.
      var axisDist = CaculateAxisDistX(results, results.HSCB.AnzahlZuggurt);
      if (Math.Floor(axisDist) >= results.HSCB.AchsAbstand && axisDist >= of144)
      {
        if (axisDist > t14Min && Position.HUC.CheckMaxHoleDist) axisDist = t14Min;
        axisDist = Math.Floor(axisDist);
      }
      else
      {
        if (results.HSCB.AnzahlZuggurt == 1 && (bc / 2 <= t14 || !Position.HUC.CheckMaxHoleDist)) axisDist = 0;
        else
        {
          results.HSCB.Nachweis = false;
          return;
        }
      }

      // With two rows, the total becomes twice the outer-row count. For example, AnzahlZuggurt 4
      // gives 2 outer items, 2 second-row items, AnzahlZuggurt 4 and AnzahlDruckgurt 2.
      var anzAussen = results.HSCB.AnzahlZuggurt;
      var anzZuggurt = anzAussen;
      var anzZugBlockVorh = 0;
      if (results.VProofValues.AnzahlReihen == 2)
      {
        var n = Math.DivRem(anzAussen, 2, out var reminder);
        anzAussen = n + reminder;
        n += reminder;
        results.HSCB.AnzahlDruckgurt = anzAussen;
        results.HSCB.AnzahlZuggurt = anzAussen + n;
        anzZuggurt = anzAussen + n;
        anzZugBlockVorh = n;
      }


      // Because && binds tighter than ||, the plate edge distance fails when it is below of4, or
      // when it exceeds t14 while the largest spacing is checked.
      if ((bc - (anzAussen - 1) * axisDist) / 2d < of4 || (bc - (anzAussen - 1) * axisDist) / 2d > t14 &&
          Position.HUC.CheckMaxHoleDist)
      {
        results.HSCB.Nachweis = false;
        return;
      }

      // The edge distance is rounded up to a multiple of 5 and the spacing recomputed, and the
      // change is kept only if every limit still holds. For example, Bc 300, 3 items and spacing
      // 107 give an edge of 43, rounded to 45, and a new spacing of 105.
      var zuggurtDistRound = Math.Ceiling((bc - (anzAussen - 1) * axisDist) / 2.0 / 5) * 5;
      var newDist = (bc - 2 * zuggurtDistRound) / (anzAussen - 1);
      if (zuggurtDistRound > of4 && zuggurtDistRound < t14 && newDist >= results.HSCB.AchsAbstand && newDist >= of144)
        axisDist = Math.Round(newDist);
      // The first point lies at the larger of the rounded edge position and MinA11, both measured
      // from the column edge through of1.
      var abstand43 = Math.Max((bc - (anzAussen - 1) * axisDist) / 2 + of1, results.VProofValues.MinA11 + of1);

      // Outer-row points run from abstand43 in steps of axisDist, and one item sits at of1 + Bc/2.
      // Each DruckgurtPts entry is 1, one per outer item. Second-row points are appended after the
      // outer row at the same positions.
      results.HSCB.ZuggurtPts = new List<double>(anzZuggurt);
      results.HSCB.DruckgurtPts = new List<int>(anzAussen);
      for (var i = 0; i < anzAussen; i++)
      {
        if (anzAussen == 1) results.HSCB.ZuggurtPts.Add(of1 + bc / 2);
        else
          results.HSCB.ZuggurtPts.Add(abstand43 + i * axisDist);
        results.HSCB.DruckgurtPts.Add(1);
      }

      for (var i = 0; i < anzZugBlockVorh; i++)
      {
        if (anzZugBlockVorh == 1) results.HSCB.ZuggurtPts.Add(of1 + bc / 2);
        else
          results.HSCB.ZuggurtPts.Add(abstand43 + i * axisDist);
      }

      // A user HSCB with the same Durchmesser and AnzahlZuggurt, and no more Druckgurt items,
      // overrides the computed positions. With fewer Druckgurt items, the bolt and Muffe shear
      // checks are repeated over AnzahlZuggurt plus the user's Druckgurt count, and Nachweis
      // becomes the AND of both results.
      if (userHSCB != null && userHSCB.Durchmesser == results.HSCB.Durchmesser &&
          userHSCB.AnzahlZuggurt == results.HSCB.AnzahlZuggurt && userHSCB.AnzahlDruckgurt <= results.HSCB.AnzahlDruckgurt)
      {
        for (var i = 0; i < userHSCB.ZuggurtPts.Count; i++)
          results.HSCB.ZuggurtPts[i] = userHSCB.ZuggurtPts[i];
        for (var i = 0; i < userHSCB.DruckgurtPts.Count; i++)
          results.HSCB.DruckgurtPts[i] = userHSCB.DruckgurtPts[i];

        if (userHSCB.AnzahlDruckgurt < results.HSCB.AnzahlDruckgurt)
        {
          var dia = results.HSCB.Durchmesser != 25 ? results.HSCB.Durchmesser : 27;
          var betaP = Math.Min(9.0 * dia / (8.0 * dia + 3.0 * Position.Geometry.TP[Linear.mm]), 1.0);
          results.BoltData.BetaP = betaP;
          results.BoltData.VorhQuerkraft_V = results.VProofValues.Querkraft_Vfredinf / (results.HSCB.AnzahlZuggurt + userHSCB.AnzahlDruckgurt);
          CalculateBolt(results.BoltData);
          results.MuffenData.VorhQuerkraft_V =
              results.VProofValues.Querkraft_Vfredinf / (results.HSCB.AnzahlZuggurt + userHSCB.AnzahlDruckgurt);
          CalculateMuffe(results.MuffenData);
          results.HSCB.Nachweis = results.BoltData.NachweisB & results.MuffenData.NachweisB;
        }
      }

      // These checks read BoltData and the final points, so they run after placement. Spaltzug_Ds2
      // is set to Bc before CalculateBewehrung runs.
      CalculateLochleibung(results.BoltData, results.HSCB, results.VProofValues);
      CalculateDurchstanz(results.BoltData, results.HSCB, results.VProofValues);
      CalculateConcrete(results.VCALPAR, results.HSCB, results.VProofValues);
      results.VProofValues.Spaltzug_Ds2 = bc;
      CalculateBewehrung(results.VCALPAR, results.HSCB, results.VProofValues, 0, 0, 0);
      if (results.VCALPAR.IsColumnHeadConnection) CalculateUStirrup(results);
    }

    /// <summary>
    /// Fills results.DSTV with profile and end-plate geometry and a list of bolt points. Profile
    /// values come from Profil.dat through the path "./R/R200" for ProfilReihe R and height 200.
    /// Types up to IH4 read plate data from Data\DSTV.dat in the application base directory; K1, K2
    /// and T1 derive it from the screw size. Each type sets its own hscbPts layout.
    /// </summary>
    private void CalculateDSTVDimension(IResultsHSCB results)
    {
      results.DSTV.ConnectionName = Position.HUC.DstvBez;
      var bestDat = DataSet.DataSet.GetStream(@"Profil.dat");
      var xmlBest = XElement.Load(bestDat);
      var profilType = xmlBest.XPathSelectElement($"./{Position.HUC.ProfilReihe}/{Position.HUC.ProfilReihe}{Position.HUC.ProfilHeight}");
      if (profilType != null)
      {
        var cult = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        results.DSTV.ht = Convert.ToDouble(profilType.Element("h")?.Value);
        results.DSTV.bt = Convert.ToDouble(profilType.Element("b")?.Value);
        results.DSTV.tw = Convert.ToDouble(profilType.Element("tw")?.Value);
        results.DSTV.tf = Convert.ToDouble(profilType.Element("tf")?.Value);
        results.DSTV.rt = Convert.ToDouble(profilType.Element("r")?.Value);
        Thread.CurrentThread.CurrentCulture = cult;
      }

      //falls fertige DSTV-Bezeichnung
      if (Position.HUC.DstvTyp <= EDSTVTyp.IH4)
      {
        // Spaces become underscores, and the group element name is the first six characters with
        // the third removed. For example, "AB CD 12" gives the path "./ABCD_/AB_CD_12". DstvBez
        // needs at least six characters for Substring to succeed.
        var dstvName = Position.HUC.DstvBez.Replace(' ', '_');
        var conDesignString = $"./{dstvName.Substring(0, 6).Remove(2, 1)}/{dstvName}";
        results.DSTV.row = Position.HUC.ScrewRow;
        results.DSTV.col = Position.HUC.ScrewCol;
        var datFolder = AppDomain.CurrentDomain.BaseDirectory.Trim();
        if (datFolder[datFolder.Length - 1] != '\\') datFolder = datFolder + @"\";
        datFolder = datFolder + @"Data\DSTV.dat";
        var tmpxMl = XElement.Load(datFolder);
        var tmpEle = tmpxMl.XPathSelectElement(conDesignString);
        if (tmpEle != null)
        {
          results.DSTV.w1 = Convert.ToDouble(tmpEle.Element("W1")?.Value);
          results.DSTV.w2 = Convert.ToDouble(tmpEle.Element("W2")?.Value);
          results.DSTV.w3 = Convert.ToDouble(tmpEle.Element("W3")?.Value);
          results.DSTV.e1 = Convert.ToDouble(tmpEle.Element("E1")?.Value);
          results.DSTV.e2 = Convert.ToDouble(tmpEle.Element("E2")?.Value);
          results.DSTV.e3 = Convert.ToDouble(tmpEle.Element("E3")?.Value);
          results.DSTV.e4 = Convert.ToDouble(tmpEle.Element("E4")?.Value);
          results.DSTV.u1 = Convert.ToDouble(tmpEle.Element("U1")?.Value);
          results.DSTV.u2 = Convert.ToDouble(tmpEle.Element("U2")?.Value);
          results.DSTV.Bc = Convert.ToDouble(tmpEle.Element("StirnplatteB")?.Value);
          results.DSTV.Hc = Convert.ToDouble(tmpEle.Element("StirnplatteH")?.Value);
          results.DSTV.Tc = Convert.ToDouble(tmpEle.Element("StirnplatteT")?.Value);
          results.DSTV.M = Convert.ToInt32(tmpEle.Element("SchraubenD")?.Value);
          results.DSTV.row = Convert.ToInt32(tmpEle.Element("Row")?.Value);
          results.DSTV.col = Convert.ToInt32(tmpEle.Element("Col")?.Value);
        }
        else
        {
          // An unknown DSTV connection fails the result with an error message and leaves hscbPts
          // unset.
          results.HSCB.Nachweis = false;
          results.AddMsg(EValidationMessageType.Error,
              EValidationMessageID.HSCBTyp_Unknown_DSTV_connection,
              "Unknown DSTV connection!");
          return;
        }
      }
      else if (Position.HUC.DstvTyp == EDSTVTyp.K1 || Position.HUC.DstvTyp == EDSTVTyp.K2)
      {
        results.DSTV.M = Position.HUC.ScrewM;
        results.DSTV.row = Position.HUC.ScrewRow;
        results.DSTV.col = Position.HUC.ScrewCol;
        var isH1 = Position.HUC.DstvBez.Contains('H');
        results.DSTV.w1 = Position.HUC.ScrewW;

        switch (results.DSTV.M)
        {
          case 16:
            results.DSTV.w2 = 30;
            results.DSTV.w3 = 0;
            results.DSTV.e1 = isH1 ? 50 : 35;
            results.DSTV.e2 = isH1 ? 100 : 50;
            results.DSTV.Tc = 10;
            break;
          case 20:
            results.DSTV.w2 = 70;
            results.DSTV.w3 = 0;
            results.DSTV.e1 = isH1 ? 60 : 40;
            results.DSTV.e2 = isH1 ? 120 : 70;
            results.DSTV.Tc = 10;
            break;
          case 24:
            results.DSTV.w2 = 50;
            results.DSTV.w3 = 0;
            results.DSTV.e1 = isH1 ? 75 : 50;
            results.DSTV.e2 = isH1 ? 150 : 80;
            results.DSTV.Tc = 12;
            break;
        }

        results.DSTV.Bc = results.DSTV.w1 + 2.0 * results.DSTV.w2;
        results.DSTV.Hc = results.DSTV.e1 + (results.DSTV.row - 1) * results.DSTV.e2 + results.DSTV.e1;
        // Types up to K1 centre the profile height ht in the plate; K2 places it at Hc − ht + 5.
        results.DSTV.u1 = Position.HUC.DstvTyp <= EDSTVTyp.K1 ? (results.DSTV.Hc - results.DSTV.ht) / 2.0 : results.DSTV.Hc - results.DSTV.ht + 5.0;
      }
      else if (Position.HUC.DstvTyp == EDSTVTyp.T1)
      {
        var isH1 = Position.HUC.DstvBez.Contains('H');
        results.DSTV.M = Position.HUC.ScrewM;
        results.DSTV.row = Position.HUC.ScrewRow;
        results.DSTV.col = Position.HUC.ScrewCol;
        var maxW = 100.0;
        var feB = maxW;
        var feHO = 10.0;
        switch (results.DSTV.M)
        {
          case 16:
            results.DSTV.w1 = 50;
            results.DSTV.w2 = 60;
            results.DSTV.w3 = 50;
            results.DSTV.e1 = isH1 ? 50 : 35;
            results.DSTV.e2 = isH1 ? 100 : 50;
            feB = results.DSTV.col == 1 ? 90 : 75;
            maxW = results.DSTV.col == 1 ? 90 : 150;
            feHO = 9;
            break;
          case 20:
            results.DSTV.w1 = 60;
            results.DSTV.w2 = 70;
            results.DSTV.w3 = 60;
            results.DSTV.e1 = isH1 ? 60 : 40;
            results.DSTV.e2 = isH1 ? 120 : 70;
            feB = results.DSTV.col == 1 ? 100 : 90;
            maxW = results.DSTV.col == 1 ? 100 : 180;
            feHO = isH1 ? 12 : 10;
            break;
          case 24:
            results.DSTV.w1 = 70;
            results.DSTV.w2 = 80;
            results.DSTV.w3 = 60;
            results.DSTV.e1 = isH1 ? 75 : 50;
            results.DSTV.e2 = isH1 ? 150 : 80;
            feB = results.DSTV.col == 1 ? 120 : 100;
            maxW = results.DSTV.col == 1 ? 120 : 200;
            feHO = 12;
            break;
        }

        // For T1, plate width is twice feB plus the web thickness tw; e3 equals e1 and u1 is 0.
        results.DSTV.Bc = 2 * feB + results.DSTV.tw;
        results.DSTV.Hc = results.DSTV.e1 + (results.DSTV.row - 1) * results.DSTV.e2 + results.DSTV.e1;

        results.DSTV.e3 = results.DSTV.e1;
        results.DSTV.u1 = 0;
      }


      // V1 and V2 have two rows at e1 + e2 and e1, with two or four columns. IH3 and IH4 have
      // three rows measured down from Hc − e4 by e3 and then e2. In each list the top row comes
      // first.
      if (Position.HUC.DstvTyp == EDSTVTyp.V1)
      {
        results.DSTV.hscbPts = new List<Point3D>() {
          new Point3D(results.DSTV.w2, results.DSTV.e1 + results.DSTV.e2, 0),
          new Point3D(results.DSTV.w2 + results.DSTV.w1, results.DSTV.e1 + results.DSTV.e2, 0),
          new Point3D(results.DSTV.w2, results.DSTV.e1, 0),
          new Point3D(results.DSTV.w2 + results.DSTV.w1, results.DSTV.e1, 0)
        };
      }
      else if (Position.HUC.DstvTyp == EDSTVTyp.V2)
      {
        results.DSTV.hscbPts = new List<Point3D>() {
          new Point3D(results.DSTV.w3, results.DSTV.e1 + results.DSTV.e2, 0),
          new Point3D(results.DSTV.w3 + results.DSTV.w2, results.DSTV.e1 + results.DSTV.e2, 0),
          new Point3D(results.DSTV.w3 + results.DSTV.w2 + results.DSTV.w1, results.DSTV.e1 + results.DSTV.e2, 0),
          new Point3D(results.DSTV.w3 + results.DSTV.w2 + results.DSTV.w1 + results.DSTV.w2, results.DSTV.e1 + results.DSTV.e2, 0),
          new Point3D(results.DSTV.w3, results.DSTV.e1, 0),
          new Point3D(results.DSTV.w3 + results.DSTV.w2, results.DSTV.e1, 0),
          new Point3D(results.DSTV.w3 + results.DSTV.w2 + results.DSTV.w1, results.DSTV.e1, 0),
          new Point3D(results.DSTV.w3 + results.DSTV.w2 + results.DSTV.w1 + results.DSTV.w2, results.DSTV.e1, 0)
        };
      }
      else if (Position.HUC.DstvTyp == EDSTVTyp.IH3)
      {
        results.DSTV.hscbPts = new List<Point3D>() {
          new Point3D(results.DSTV.w2, results.DSTV.Hc - results.DSTV.e4, 0),
          new Point3D(results.DSTV.w2 + results.DSTV.w1, results.DSTV.Hc - results.DSTV.e4, 0),
          new Point3D(results.DSTV.w2, results.DSTV.Hc - results.DSTV.e4 - results.DSTV.e3, 0),
          new Point3D(results.DSTV.w2 + results.DSTV.w1, results.DSTV.Hc - results.DSTV.e4 - results.DSTV.e3,0),
          new Point3D(results.DSTV.w2, results.DSTV.Hc - results.DSTV.e4 - results.DSTV.e3 - results.DSTV.e2, 0),
          new Point3D(results.DSTV.w2 + results.DSTV.w1, results.DSTV.Hc - results.DSTV.e4 - results.DSTV.e3 - results.DSTV.e2, 0)
        };
      }
      else if (Position.HUC.DstvTyp == EDSTVTyp.IH4)
      {
        results.DSTV.hscbPts = new List<Point3D>() {
          new Point3D(results.DSTV.w3, results.DSTV.Hc - results.DSTV.e4, 0),
          new Point3D(results.DSTV.w3 + results.DSTV.w2, results.DSTV.Hc - results.DSTV.e4, 0),
          new Point3D(results.DSTV.w3 + results.DSTV.w2 + results.DSTV.w1, results.DSTV.Hc - results.DSTV.e4, 0),
          new Point3D(results.DSTV.w3 + results.DSTV.w2 + results.DSTV.w1 + results.DSTV.w2, results.DSTV.Hc - results.DSTV.e4, 0),
          new Point3D(results.DSTV.w3, results.DSTV.Hc - results.DSTV.e4 - results.DSTV.e3, 0),
          new Point3D(results.DSTV.w3 + results.DSTV.w2, results.DSTV.Hc - results.DSTV.e4 - results.DSTV.e3, 0),
          new Point3D(results.DSTV.w3 + results.DSTV.w2 + results.DSTV.w1, results.DSTV.Hc - results.DSTV.e4 - results.DSTV.e3, 0),
          new Point3D(results.DSTV.w3 + results.DSTV.w2 + results.DSTV.w1 + results.DSTV.w2, results.DSTV.Hc - results.DSTV.e4 - results.DSTV.e3, 0),
          new Point3D(results.DSTV.w3, results.DSTV.Hc - results.DSTV.e4 - results.DSTV.e3 - results.DSTV.e2, 0),
          new Point3D(results.DSTV.w3 + results.DSTV.w2, results.DSTV.Hc - results.DSTV.e4 - results.DSTV.e3 - results.DSTV.e2, 0),
          new Point3D(results.DSTV.w3 + results.DSTV.w2 + results.DSTV.w1, results.DSTV.Hc - results.DSTV.e4 - results.DSTV.e3 - results.DSTV.e2, 0),
          new Point3D(results.DSTV.w3 + results.DSTV.w2 + results.DSTV.w1 + results.DSTV.w2, results.DSTV.Hc - results.DSTV.e4 - results.DSTV.e3 - results.DSTV.e2, 0)
        };
      }
      else if (Position.HUC.DstvTyp == EDSTVTyp.K1 || Position.HUC.DstvTyp == EDSTVTyp.K2)
      {
        // The K types start with the top pair at Hc − e1 and add one pair e2 lower until there are
        // row pairs. For example, 3 rows give pairs at Hc − e1, Hc − e1 − e2 and Hc − e1 − 2·e2.
        // Both points of a pair get the same height because floor(Count/2) is equal for both adds.
        results.DSTV.hscbPts = new List<Point3D>() {
            new Point3D(results.DSTV.w2, results.DSTV.Hc - results.DSTV.e1, 0),
            new Point3D(results.DSTV.w2 + results.DSTV.w1, results.DSTV.Hc - results.DSTV.e1, 0) };
        while (results.DSTV.row > results.DSTV.hscbPts.Count / 2)
        {
          results.DSTV.hscbPts.Add(new Point3D(results.DSTV.w2, results.DSTV.Hc - results.DSTV.e1 - Math.Floor(results.DSTV.hscbPts.Count / 2.0) * results.DSTV.e2, 0));
          results.DSTV.hscbPts.Add(new Point3D(results.DSTV.w2 + results.DSTV.w1, results.DSTV.Hc - results.DSTV.e1 - Math.Floor(results.DSTV.hscbPts.Count / 2.0) * results.DSTV.e2, 0));
        }

      }
      else if (Position.HUC.DstvTyp == EDSTVTyp.T1)
      {
        // T1 points sit symmetrically beside the web at tw/2 + bK from the centre, where bK is w3
        // for two columns above M20 and w1 otherwise. Each new, higher pair is inserted at the
        // front, so the list also runs from the top row down to e1.
        var hW = results.DSTV.e1 + results.DSTV.e1 + (results.DSTV.row - 1) * results.DSTV.e2;
        var hScheife = hW + 10;
        var bK = results.DSTV.col == 2 && results.DSTV.M > 20 ? results.DSTV.w3 : results.DSTV.w1;
        results.DSTV.hscbPts = new List<Point3D>() {
            new Point3D(results.DSTV.Bc/2 - results.DSTV.tw/2 - bK, results.DSTV.e1, 0),
            new Point3D(results.DSTV.Bc/2 + results.DSTV.tw/2 + bK, results.DSTV.e1, 0)};
        while (results.DSTV.row > results.DSTV.hscbPts.Count / 2)
        {
          results.DSTV.hscbPts.Insert(0, new Point3D(results.DSTV.Bc/2-results.DSTV.tw/2 - bK, results.DSTV.e1 + Math.Floor(results.DSTV.hscbPts.Count / 2.0) * results.DSTV.e2, 0));
          results.DSTV.hscbPts.Insert(1, new Point3D(results.DSTV.Bc/2+results.DSTV.tw/2 + bK, results.DSTV.e1 + Math.Floor(results.DSTV.hscbPts.Count / 2.0) * results.DSTV.e2, 0));
        }
      }
      }

    /// <summary>
    /// Checks one HSCB against a fixed DSTV end plate. Counts come from the plate layout, not from
    /// sizing: one bolt and one Muffe check, the inherited Nachweis checks, a final bar tension
    /// check, then point placement and the bearing, punching, concrete and reinforcement checks.
    /// Nachweis starts true and each failure returns early.
    /// </summary>
    private void CalculateDSTVConnection(IResultsHSCB results)
    {
      if (results == null) results = Position.ResultsHSCB;
      CalculateModelParameter(results.VCALPAR);
      results.VCALPAR.ApplicationTyp = EApplicationTyp.HUC;

      if (results.VCALPAR.fck >= 40 && results.HSCB.Durchmesser == 20)
      {
        results.HSCB.BColMin = 240;
        results.HSCB.HColMin = 240;
      }

      if (results.VCALPAR.fck <= 20 && results.HSCB.Durchmesser == 25)
      {
        results.HSCB.HColMin = 400;
      }

      if (results.VCALPAR.fck >= 35 && results.HSCB.Durchmesser == 25)
      {
        results.HSCB.HColMin = 300;
      }

      results.HSCB.Nachweis = true;

      CalculateDSTVDimension(results);
      if (!results.HSCB.Nachweis) return;

      //SS-Stütze
      var l1 = Position.Geometry.L1col[Linear.mm];
      var cnom = Position.ConstructiveSpec.Cnom[Linear.mm];

      // y01 is the distance from the plate top to the first bolt row. For the K and T1 layouts
      // this is e1, and for IH3 and IH4 it is e4.
      var y01 = results.DSTV.Hc - ((Point2D) results.DSTV.hscbPts[0]).Y;
      var minDsLCol = results.HSCB.Durchmesser == 20 && results.HSCB.Type == EHSCBType.HSS
          ? results.HSCB.Laengsbewehrung
          : results.HSCB.DslEdge;
      var l1min = cnom + minDsLCol + results.HSCB.Durchmesser * 0.5 - y01;
      l1min = Math.Max(5, l1min);
      if (l1 < l1min && l1 >= 0)
      {
        results.AddMsg(EValidationMessageType.Error,
            EValidationMessageID.HSCBTyp_Wert_Muss_groeßer_sein,
            $"min. Lcol,1: {l1min} mm");
        results.HSCB.Nachweis = false;
      }

      if (!results.HSCB.Nachweis) return;
      results.VCALPAR.minDsLCol = minDsLCol;
      results.VCALPAR.lbrqdColL = minDsLCol / 4 * results.VCALPAR.fyd / results.VCALPAR.fbd;
      results.VCALPAR.IsColumnHeadConnection = results.VCALPAR.lbrqdColL > (l1 - cnom) &&
                                               l1 >= 0;

      // A column head connection is allowed only for V1 and V2; every other type fails with an
      // error message.
      if (results.VCALPAR.IsColumnHeadConnection && Position.HUC.DstvTyp != EDSTVTyp.V1 && Position.HUC.DstvTyp != EDSTVTyp.V2)
      {
        results.AddMsg(EValidationMessageType.Error,
            EValidationMessageID.KonstrSpezifikationen_Falsche_Anschlussstruktur,
                "only types IH1 and IH2 can be used for connection to the column head");
        results.HSCB.Nachweis = false;
        return;
      }

      results.VProofValues.AnzahlReihen = 1;
      if (Position.HUC.DstvTyp == EDSTVTyp.IH3 || Position.HUC.DstvTyp == EDSTVTyp.IH4)
      {
        results.VProofValues.AnzahlReihen = 2;
      }

      // T1 always has two items per row, and other types one per column. With two rows, the
      // Zuggurt count doubles; for example, IH3 with 2 columns gives 4.
      var anzAussen = Position.HUC.DstvTyp == EDSTVTyp.T1 ? 2 : results.DSTV.col;
      var anzZuggurt = anzAussen * results.VProofValues.AnzahlReihen;

      CalculateEinwirkungen(results);
      results.VProofValues.MuffenstaebeUntenAenderbar = false;
      if (!results.HSCB.Nachweis) return;
      // Tension is shared over the Zuggurt items and shear over all row·anzAussen bolts. For
      // example, 3 rows of 2 share the shear over 6.
      results.VProofValues.VorhZugkraft_N = results.VProofValues.Zuggurtkraft_Zed / anzZuggurt;
      results.VProofValues.VorhQuerkraft_V = results.VProofValues.Querkraft_Vfredinf / (results.DSTV.row * anzAussen);

      results.HSCB.MaxZugkraft_Frd = Math.Pow(results.HSCB.Durchmesser, 2) * Math.PI / 4 * (results.VCALPAR.fyk / gammaS) / 1000;

      var sM = results.HSCB.Durchmesser != 25 ? $"M{results.HSCB.Durchmesser}" : "M27";
      // Here the bolt must match "F" followed by the HUC ScrewClass exactly. There is no loop,
      // because the counts are fixed by the plate.
      var bolt = availableBolts.FirstOrDefault(obj => obj.Type == sM &&
                                                      obj.Festigkeitsklasse == "F" + Position.HUC.ScrewClass);
      if (bolt == null) return;
      var dia = results.HSCB.Durchmesser != 25 ? results.HSCB.Durchmesser : 27;
      var betaP = Math.Min(9.0 * dia / (8.0 * dia + 3.0 * Position.Geometry.TP[Linear.mm]), 1.0);
      var nextBolt = new CBolt_Data(bolt)
      {
        NachweisB = false,
        VorhZugkraft_N = results.VProofValues.Zuggurtkraft_Zed / anzZuggurt,
        VorhQuerkraft_V = results.VProofValues.Querkraft_Vfredinf / (results.DSTV.row * anzAussen),

        BetaP = betaP
      };
      CalculateBolt(nextBolt);
      nextBolt.Grenzzugkraft = K2 * nextBolt.Zugfestigkeit_fub / gammaM2 * nextBolt.SpannungsQuerschnitt_Asp / 10;
      nextBolt.GrenzAbscherkraft = nextBolt.Alpha_v * nextBolt.Zugfestigkeit_fub / gammaM2 * nextBolt.SpannungsQuerschnitt_Asp / 10;

      results.BoltData = nextBolt;

      var muff = availableMuffen.FirstOrDefault(obj => obj.Name == $"D{results.HSCB.Durchmesser}");
      if (muff == null) return;
      CMuffen_Data nextMuffe = new CMuffen_Data(muff) { NachweisB = false, VorhZugkraft_N = results.VProofValues.Zuggurtkraft_Zed / anzZuggurt, VorhQuerkraft_V = results.VProofValues.Querkraft_Vfredinf / (results.DSTV.row * anzAussen) };
      CalculateMuffe(nextMuffe);
      results.MuffenData = nextMuffe;
      results.HSCB.AnzahlZuggurt = anzZuggurt;

      results.VProofValues.ReqColumnBreite = GetRequiredBcol(results.HSCB, results.VProofValues.AnzahlReihen, 0);
      results.VProofValues.ReqColumnTiefe = results.HSCB.HColMin;
      if (Position.ConstructiveSpec.IsDoubleCorbel)
      {
        NachweisSD(results.VCALPAR, results.HSCB, Position.Geometry.TP[Linear.mm], results.VProofValues);
        if (!results.HSCB.Nachweis) return;
      }
      else
        NachweisSH(results.VCALPAR, results.HSCB, Position.Geometry.TP[Linear.mm], results.VProofValues);

      if (results.VCALPAR.IsColumnHeadConnection)
      {
        NachweisSB(results.VCALPAR, results.HSCB, Position.Geometry.TP[Linear.mm], results.VProofValues, 15);
      }

      if ((results.VProofValues.ReqVerankerungslaengeS + results.HSCB.Muffenlaenge) /
          results.VProofValues.TatStablaengeSH < 1 && results.HSCB.Type != EHSCBType.HSQ &&
          !results.VCALPAR.IsColumnHeadConnection &&
          IsPlusVersionEnabled) NachweisS(results.VCALPAR, results.HSCB, Position.Geometry.TP[Linear.mm], results.VProofValues);
      if (!results.HSCB.Nachweis && results.HSCB.Type != EHSCBType.HSQ && !results.VCALPAR.IsColumnHeadConnection) NachweisSB(results.VCALPAR, results.HSCB, Position.Geometry.TP[Linear.mm], results.VProofValues, 15);
      if (!results.HSCB.Nachweis) return;
      // Only a result that passed all checks so far gets the final bar check: tension per item
      // divided by MaxZugkraft_Frd must not exceed 1.
      if (results.HSCB.Nachweis) results.HSCB.Nachweis = (results.VProofValues.VorhZugkraft_N / results.HSCB.MaxZugkraft_Frd <= 1);

      var bcol = Position.Geometry.Bcol[Linear.mm];
      var hcol = Position.Geometry.Hcol[Linear.mm];
      var bc = Position.Geometry.Bc[Linear.mm];
      var hc = Position.Geometry.Hc[Linear.mm];
      var tc = Position.Geometry.TC[Linear.mm];
      var cv = results.VCALPAR.CvBst;
      var t1 = Position.Geometry.DeltaT[Linear.mm] + Position.Geometry.TP[Linear.mm];
      var hr1 = hcol - cv - t1;
      double of1 = Position.HUC.IsFPMittig ? (bcol - bc) / 2 : Position.HUC.R1[Linear.mm];
      // reihen equals the items per row, and the first reihen hscbPts give the X positions,
      // shifted by of1 into column coordinates. For two-row types, the same positions are appended
      // again for the second row.
      var reihen = anzZuggurt / results.VProofValues.AnzahlReihen;
      results.HSCB.ZuggurtPts = new List<double>(anzZuggurt);
      results.HSCB.DruckgurtPts = new List<int>(reihen);
      for (var i = 0; i < reihen; i++)
      {
        results.HSCB.ZuggurtPts.Add(((Point2D) results.DSTV.hscbPts[i]).X + of1);
        results.HSCB.DruckgurtPts.Add(1);
      }


      var n = 0;
      if (results.VProofValues.AnzahlReihen == 2)
      {
        n = Math.DivRem(anzZuggurt, 2, out var reminder);
        reihen = n + reminder;
      }

      for (var i = 0; i < n; i++)
      {
        results.HSCB.ZuggurtPts.Add(((Point2D) results.DSTV.hscbPts[i]).X + of1);
      }

      CalculateLochleibung(results.BoltData, results.HSCB, results.VProofValues);
      CalculateDurchstanz(results.BoltData, results.HSCB, results.VProofValues);
      CalculateConcrete(results.VCALPAR, results.HSCB, results.VProofValues);
      results.VProofValues.Spaltzug_Ds2 = bc;
      CalculateBewehrung(results.VCALPAR, results.HSCB, results.VProofValues, 0, 0, 0);
      // TatStablaengeSH is set to Hcol − CvBst − DeltaT − TP only after the checks that read it
      // have run.
      results.VProofValues.TatStablaengeSH = hr1;
      results.HSCB.AnzahlZuggurt = anzZuggurt;
      // The Druckgurt count is the number of bolts not counted as Zuggurt. For example, 3 rows of
      // 2 with one row in tension give 6 − 2 = 4.
      results.HSCB.AnzahlDruckgurt = results.DSTV.row * anzAussen - anzZuggurt;
      if (results.VCALPAR.IsColumnHeadConnection) CalculateUStirrup(results);
    }

    /// <summary>
    /// Fills the three stirrup groups U1, U2 and U3 of VUSD from the outer-row Zuggurt points and
    /// the column data. ZuggurtPts must hold at least the outer-row count, which must be at least
    /// one. The DSTV plate height replaces Hc when it is set.
    /// </summary>
    public void CalculateUStirrup(IResultsHSCB results)
    {
      var bcol = Position.Geometry.Bcol[Linear.mm];
      var hcol = Position.Geometry.Hcol[Linear.mm];
      var bc = Position.Geometry.Bc[Linear.mm];
      var l1 = Position.Geometry.L1col[Linear.mm];
      var cnom = Position.ConstructiveSpec.Cnom[Linear.mm];
      var dsw = Position.ConstructiveSpec.Dsw[Linear.mm];
      var dsl = Position.ConstructiveSpec.ColReDs[Linear.mm];
      var hc = Position.Geometry.Hc[Linear.mm];
      double hgrenz;
      double bgrenz;
      // The bend value is 4·dsw below 20 and 7·dsw otherwise. For example, cnom 30, dsw 10 and dsl
      // 20 give dsl2 40 and mindist = 60 − 10·0.707 ≈ 52.9.
      var dsl2 = dsw < 20 ? 4 * dsw : 7 * dsw;
      var mindist = cnom + dsw + dsl2 / 2 - (dsl2 / 2 - dsl / 2) * Math.Sin(Math.PI / 4);
      var zuggurtPoint = new List<Point2D>();
      var dsBar = results.HSCB.Durchmesser;
      var dslBetween = results.HSCB.DslBetween;
      var lDsLCol = results.VCALPAR.minDsLCol;
      var lbrColL = results.VCALPAR.lbrqdColL;
      var anzZuggurt = results.HSCB.AnzahlZuggurt;
      var anzAussen = anzZuggurt;
      if (results.VProofValues.AnzahlReihen == 2)
      {
        var n = Math.DivRem(anzZuggurt, 2, out var reminder);
        anzAussen = n + reminder;
      }

      for (var i = 0; i < anzAussen; i++)
      {
        zuggurtPoint.Add(new Point2D(results.HSCB.ZuggurtPts[i],
            cnom + dsw));
      }

      bgrenz = results.HSCB.ZuggurtPts[0];
      hgrenz = results.HSCB.ZuggurtPts[anzAussen - 1];


      // A first or last point within 200 of its edge limit snaps the stirrup boundary to that
      // limit. Points farther in extend the boundary by half a bar and half a dsl beyond the
      // point.
      bgrenz = bgrenz - mindist <= 200 ? mindist : bgrenz - dsBar / 2 - dsl / 2;
      hgrenz = bcol - mindist - hgrenz <= 200 ? bcol - mindist : hgrenz + dsBar / 2 + dsl / 2;

      if (results.DSTV.Hc > 0) hc = results.DSTV.Hc;
      var u1b = hgrenz - bgrenz + lDsLCol;
      var u1h = l1 - cnom + hc + Math.Round(lbrColL);
      results.VUSD.StirrupU1_Count = 2;
      results.VUSD.StirrupU1_Ds = lDsLCol;
      results.VUSD.StirrupU1_B = u1b;
      results.VUSD.StirrupU1_H = u1h;
      results.VUSD.StirrupU1_S = (hcol - mindist - (dsl * 0.5) - (lDsLCol * 0.5));

      // U2 spacing is the depth left after both edge distances, twice dsl and one lDsLCol. Its
      // count is that length divided by 100, rounded up; for example, 238.1 gives 3.
      var hrest = hcol - mindist * 2 - dsl * 2 - lDsLCol;
      results.VUSD.StirrupU2_Count = (int) Math.Ceiling(hrest / 100);
      results.VUSD.StirrupU2_Ds = dsw;
      results.VUSD.StirrupU2_B = u1b;
      results.VUSD.StirrupU2_H = u1h;
      results.VUSD.StirrupU2_S = hrest;
      // U3 stirrups exist only with more than one outer item, one per item. Their spacing is half
      // the distance between the first and third point, or 0 with only two points.
      if (zuggurtPoint.Count > 1)
      {
        hrest = zuggurtPoint.Count > 2 ? zuggurtPoint[1].X / 2 + zuggurtPoint[2].X / 2 - zuggurtPoint[0].X / 2 - zuggurtPoint[1].X / 2 : 0;
        results.VUSD.StirrupU3_Count = zuggurtPoint.Count;
        results.VUSD.StirrupU3_Ds = dslBetween;
        results.VUSD.StirrupU3_B = hcol - 2 * cnom - 2 * dsw;
        results.VUSD.StirrupU3_H = u1h-lDsLCol;
        results.VUSD.StirrupU3_S = hrest;
      }
    }
    #endregion
  }
}

/*
 * Sizes the headed anchors of a corbel, frame corner or beam or slab support and checks the
 * concrete around them, running the work on a BackgroundWorker. Start captures the caller's
 * culture, resets the flags and waits for the worker while pumping the WPF dispatcher; DoWork
 * applies that culture, calls Calculate and reports progress. For corbels, Calculate either runs
 * CalculateCorbel once with a fixed anchor count or tries every allowed candidate anchor in four
 * layer and head combinations, keeps the passing runs in SuitableResults and picks one as
 * Position.Results. Every check reads values that earlier checks stored in the shared IResults
 * sections, so each Calculate* method must keep its call order, with CalculateModelParameter
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Threading;
using System.Threading;
using System.Diagnostics;
using EVNODOR.Contracts;
using EVNODOR.Services;
using EVNODOR.DataSet;
using HDFrame.Data;
using HDFrame.Common;
using HDFrame.Measurement;
using HDFrame.Log;

namespace EVNODOR.Calculation
{
    /// <summary>
    /// One instance is reused across runs: it keeps its worker, its flags and its candidate list
    /// between runs. Each run starts again from Clear and an emptied SuitableResults.
    /// </summary>
    class CalculationDIBt : CalculationBase, ICalculationDIBt
    {
        /// <summary>
        /// Thread diameters are doubles, so the 18, 22 and 26 tests in Calculate compare within
        /// this margin instead of with ==. A thread of 22.0005 still counts as 22.
        /// </summary>
        private const double TOLERANCE = 0.001;

        /// <summary>
        /// Captured on the calling thread in Start and applied to the worker thread in DoWork. The
        /// number formatting in the result texts built with String.Format and ToString then follows
        /// the caller's culture rather than the worker's default.
        /// </summary>
        private CultureInfo cultureInfo = null;

        /// <summary>
        /// Candidate anchors that Calculate tries when a corbel has no fixed anchor count. Each
        /// entry is run in four layer and head combinations.
        /// </summary>
        List<IHSCAnchor> availableEVNODORAnchor = new List<IHSCAnchor>();
        /// <summary>
        /// Results of candidate runs whose IsFailed is false, in the order they were computed.
        /// Calculate empties it at every run, so the first entry is the first combination that
        /// passed.
        /// </summary>
        List<IResults> suitableResults = new List<IResults>();

        /// <summary>
        /// 構造函数
        /// </summary>
        public CalculationDIBt()
        {
            // Handlers are attached only here. The list constructor chains to this one, so each
            // instance registers each handler once, whichever constructor builds it.
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// 構造函数
        /// </summary>
        /// <param name="avEVNODOR">可用锚固件</param>
        public CalculationDIBt(List<IHSCAnchor> avEVNODOR) : this()
        {
            // Copies the caller's list, so adding or removing anchors in that list later does not
            // change the candidates. The anchor objects themselves are shared.
            AvailableEVNODORAnchor = new List<IHSCAnchor>(avEVNODOR);
        }

        /// <summary>
        /// 开始计算
        /// </summary>
        public override void Start()
        {
            // Blocks the caller until the worker ends but keeps the UI alive. Each pass of the
            // loop below runs queued dispatcher work at Background priority. When Start is called
            // on the UI thread, this lets ProgressChanged and RunWorkerCompleted, which are posted
            // back to that thread, run while Start is still waiting.
            try
            {
                // A second Start while a run is active does nothing. isBusy is cleared in
                // RunWorkerCompleted, or below when the worker never started.
                if (IsBusy)
                {
                    return;
                }

                // 背景线程计算前获取的线程语言设置信息
                cultureInfo = Thread.CurrentThread.CurrentCulture;

                // 设置线程主动状态
                isBusy = true;

                // 设置线程cancel状态为false
                isCanceled = false;

                // 显式清空计算中参数内容
                Clear();

                // Listeners are notified after Clear has run and before the worker is started.
                fireStarted();

                // If the worker is still running from an earlier call, RunWorkerAsync throws
                // InvalidOperationException. The catch below then leaves isBusy set, because the
                // worker is busy.
                backgroundWorker.RunWorkerAsync();

                // Without this pump, a call from the UI thread could not finish: the worker's
                // completion is posted to that thread, and BackgroundWorker.IsBusy stays true
                // until it is handled.
                while (backgroundWorker.IsBusy)
                {
                    if (!backgroundWorker.CancellationPending)
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Background,
                            new Action(() => { }));
                    }
                    else
                    {
                        Debug.WriteLine("CancellationPending = TRUE");
                        // Leaving on a pending cancellation returns to the caller while the worker
                        // may still be running. isBusy stays true until RunWorkerCompleted clears
                        // it.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Clears the busy flag only when no worker is running, so a failure in this method
                // cannot mark a live run as finished. The error is logged with the position's data
                // as XML.
                if (!backgroundWorker.IsBusy)
                    isBusy = false;
                IDataElementService dataService = ApplicationServices.getService<IDataElementService>();
                LogWriter.Write(ELogType.ERROR, ex, dataService.Root.GetDataXML(Position));
            }
        }

        /// <summary>
        /// 线程开始函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. An exception thrown here reaches RunWorkerCompleted as
            // e.Error and is logged there. The rethrow keeps the message and inner exception of
            // the caught exception, but not that exception object or its stack trace.
            try
            {
                // 2010.06.09 Bug Fix
                // because of that ProgressBar on UI doesn't always respond
                // Here Call ReportProcess() for only one time to make it work properly.
                backgroundWorker.ReportProgress(5);

                // Both cultures must be set before Calculate, because the worker thread does not
                // take the culture of the thread that started it.
                Thread.CurrentThread.CurrentCulture = cultureInfo;
                Thread.CurrentThread.CurrentUICulture = cultureInfo;

                // Cancellation is only looked at between steps; once Calculate has started, it
                // runs to its end. Setting e.Cancel lets RunWorkerCompleted see the run as
                // cancelled.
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

                Calculate();

                // Calculate has already reported 15, so a run that is not cancelled reports 5, 15,
                // 80 and then 100.
                backgroundWorker.ReportProgress(80);

                if (backgroundWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // 最终做一个100%汇报结果
                backgroundWorker.ReportProgress(100);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// 线程过程中调用过程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Forwards the worker's progress to the listeners. When Start was called on the UI
            // thread, this runs there during the dispatcher pump.
            fireProgressChanged(e);
        }

        /// <summary>
        /// 线程完成后调用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // 设置线程busy状态为false
            isBusy = false;

            // 设置线程clear状态为false
            isCleared = false;

            // 计算完成后fire数据变更通知
            fireCalculated();

            // fireCalculated above runs whether the worker ended normally, with an error or
            // cancelled, so listeners may see values from an unfinished run. Only the error case
            // is logged.
            if (e.Error != null)
            {
                IDataElementService dataService = ApplicationServices.getService<IDataElementService>();
                LogWriter.Write(ELogType.ERROR, e.Error, dataService.Root.GetDataXML(Position));
            }
        }


        /// <summary>
        /// A list set through this property is used as is, without the copy the constructor makes.
        /// </summary>
        public List<IHSCAnchor> AvailableEVNODORAnchor
        {
            get { return availableEVNODORAnchor; }
            set { availableEVNODORAnchor = value; }
        }

        /// <summary>
        /// Calculate empties this list in place at every run, so a list handed in through the
        /// setter is emptied by the next run too.
        /// </summary>
        public List<IResults> SuitableResults
        {
            get { return suitableResults; }
            set { suitableResults = value; }
        }


        /// <summary>
        /// 计算
        /// </summary>
        private void Calculate()
        {
            try
            {
                // Progress begins at the 5 reported in DoWork; adding 10 reports 15 before any
                // anchor is calculated.
                double addVerifyWs = 10;
                double curWork = 5;
                // Start resets isCanceled, so this only returns when the flag was set again after
                // Start.
                if (isCanceled)
                    return;
                // 清空计算结果
                if (!isCleared)
                    Position.Results.Clear();

                curWork += addVerifyWs;
                backgroundWorker.ReportProgress((int)(curWork));
                SuitableResults.Clear();

                // Only the corbel branch can try several anchors. The other application types are
                // computed once, straight into Position.Results.
                if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel)
                {
                    // EVNODORProvNum holds a fixed anchor count chosen by the user.
                    int nEVNODOR2Verify = Position.ConstructiveSpec.EVNODORProvNum;
                    Stopwatch timer = Stopwatch.StartNew();
                    // A fixed count is used only when it reaches the minimum for the chosen
                    // layers: 4 for two layers, 2 for one. For example, 3 anchors with two layers
                    // falls through to the candidate search. The fixed run uses the position's own
                    // anchor, layers and head. CalculateCorbel publishes it to Position.Results
                    // when these match the specification.
                    if (nEVNODOR2Verify >= (Position.ConstructiveSpec.EVNODORLayer == 2 ? 4 : 2))
                    {
                        IResults optResults = ApplicationServices.getService<IFactoryService>().createResults();
                        CalculateCorbel(Position.EVNODORAnchor, Position.ConstructiveSpec.EVNODORLayer, Position.ConstructiveSpec.Head, optResults, nEVNODOR2Verify);
                        if (!optResults.IsFailed)
                            SuitableResults.Add(optResults);
                    }
                    else
                    {
                        // Each anchor is tried with one layer V, one layer H, two layers V and two
                        // layers H, in that order. Without a user selection, the first passing run
                        // in this order becomes the result.
                        for (int i = 0; i < AvailableEVNODORAnchor.Count; i++)
                        {
                            // 螺纹18/22/26的锚筋只用于Plus版本中不使用HSC-BG的M型牛腿
                            if ((Position.ConstructiveSpec.CorbelType != "M" || CanUseHSCBG(AvailableEVNODORAnchor[i]) || !IsPlusVersionEnabled) &&
                                (Math.Abs(AvailableEVNODORAnchor[i].Thread - 18) < TOLERANCE || Math.Abs(AvailableEVNODORAnchor[i].Thread - 22) < TOLERANCE ||
                                    Math.Abs(AvailableEVNODORAnchor[i].Thread - 26) < TOLERANCE))
                                continue;
                            // With B500B NR material, only anchors with threads up to 14 are
                            // tried; a 16 is skipped.
                            if (Position.EVNODORAnchor.Material == "B500B NR" && AvailableEVNODORAnchor[i].Thread > 14) continue;

                            // Each combination gets a new results object from the factory. One
                            // run's values then do not leak into the next, and a failed run can
                            // simply be dropped.
                            IResults optResults1 = ApplicationServices.getService<IFactoryService>().createResults();
                            // nEVNODOR2Verify 0 lets RequiredEVNODOR choose the anchor count itself.
                            CalculateCorbel(AvailableEVNODORAnchor[i], 1, "V", optResults1, 0);
                            if (!optResults1.IsFailed)
                                SuitableResults.Add(optResults1);

                            IResults optResults2 = ApplicationServices.getService<IFactoryService>().createResults();
                            CalculateCorbel(AvailableEVNODORAnchor[i], 1, "H", optResults2, 0);
                            if (!optResults2.IsFailed)
                                SuitableResults.Add(optResults2);

                            IResults optResults3 = ApplicationServices.getService<IFactoryService>().createResults();
                            CalculateCorbel(AvailableEVNODORAnchor[i], 2, "V", optResults3, 0);
                            if (!optResults3.IsFailed)
                                SuitableResults.Add(optResults3);

                            IResults optResults4 = ApplicationServices.getService<IFactoryService>().createResults();
                            CalculateCorbel(AvailableEVNODORAnchor[i], 2, "H", optResults4, 0);
                            if (!optResults4.IsFailed)
                                SuitableResults.Add(optResults4);
                        }

                        // When no candidate passed, the method ends without a selection.
                        // Position.Results is then whatever CalculateCorbel published for the
                        // combination matching the specification, or the results cleared above.
                        if (SuitableResults.Count <= 0)
                            return;

                        // A saved selection is matched by SolutionName; if that solution no longer
                        // passes, the first passing run is used. An empty selection always takes
                        // the first.
                        if (Position.UserSelection == "")
                            Position.Results = SuitableResults[0];
                        else
                        {
                            IResults result = SuitableResults.FirstOrDefault(obj => obj.SolutionName == Position.UserSelection);
                            Position.Results = result ?? SuitableResults[0];
                        }
                        timer.Stop();
                        var time = timer.Elapsed.TotalMilliseconds;
                    }
                }
                else if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FrameCorner)
                    CalculateFrameCorner(Position.EVNODORAnchor, Position.ConstructiveSpec.EVNODORLayer, Position.ConstructiveSpec.Head, Position.Results);
                else if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Slab)
                    CalculateBeamSlapSupport(Position.EVNODORAnchor, Position.ConstructiveSpec.EVNODORLayer, Position.ConstructiveSpec.Head, Position.Results);
            }
            catch (Exception ex)
            {
                // The same rethrow as in DoWork, so an error in any check ends up in e.Error.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// 是否可以使用HSC-BG
        /// </summary>
        /// <param name="EVNODORAnchor"></param>
        /// <returns></returns>
        public bool CanUseHSCBG(IHSCAnchor EVNODORAnchor)
        {
            // Returns true only for a single corbel, not a double corbel, where L1col lies between
            // 0 and 200 mm inclusive or Hcol is below the anchor's minimum for the concrete class.
            // For example, L1col 150 gives true at once, and L1col 250 with Hcol 300 and a minimum
            // of 350 also gives true. The minimum is looked up only when the L1col test fails, and
            // it needs an entry for the concrete class.
            bool canUseHSCBG = false;
            if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel && Position.ConstructiveSpec.IsDoubleCorbel == false)
            {
                if ((Position.Geometry.L1col[Linear.mm] >= 0 && Position.Geometry.L1col[Linear.mm] <= 200) ||
                    (Position.Geometry.Hcol[Linear.mm] < EVNODORAnchor.MinHcolDict[Position.ConstructiveSpec.Concrete])) canUseHSCBG = true;
                else canUseHSCBG = false;
            }
            return canUseHSCBG;
        }

        /// <summary>
        /// 模型参数
        /// </summary>
        /// <param name="EVNODORAnchor"></param>
        /// <param name="nLayer"></param>
        /// <param name="EVNODORHead"></param>
        /// <param name="results"></param>
        private void CalculateModelParameter(IHSCAnchor EVNODORAnchor, int nLayer, string EVNODORHead = "V", IResults results = null)
        {
            // Derives the material values, concrete covers, anchor position and effective depth
            // for one anchor, layer count and head orientation. It stores them in results.VCALPAR,
            // where every later check reads them.
            string currentConcreteClass = Position.ConstructiveSpec.Concrete;
            // Reads the two characters after the first one of the concrete class as fck, so a
            // class written like "C30/37" gives 30. The string must have at least three
            // characters, and those two must be digits.
            double fckValue = double.Parse(currentConcreteClass.Substring(1, 2));

            // Tensile strength from fck: for fck 30, 0.3·30^(2/3) ≈ 2.90 N/mm². Above 50 the
            // logarithmic form replaces it; for example, fck 60 gives 2.12·ln(7.8) ≈ 4.35.
            double fctmValue = 0.3 * Math.Pow(fckValue, 2.0 / 3);
            if (fckValue > 50)
                fctmValue = 2.12 * Math.Log(1.0 + (fckValue + 8) / 10);
            // The characteristic value is taken as 0.7 of the mean, so 2.90 becomes about 2.03.
            // The steel strength below is fixed at 500 whatever the anchor.
            double fctk005Value = 0.7 * fctmValue;
            double fykValue = 500;
            // 锚固件
            double F_EVNODOR = EVNODORAnchor.F_EVNODOR;
            double G_EVNODOR = EVNODORAnchor.G_EVNODOR;
            double E_EVNODOR = EVNODORAnchor.E_EVNODOR;
            double A_EVNODOR = EVNODORAnchor.A_EVNODOR;
            double C_EVNODOR = EVNODORAnchor.C_EVNODOR;
            double H_EVNODOR = EVNODORAnchor.H_EVNODOR;
            double L3 = EVNODORAnchor.L3;
            double Akn = EVNODORAnchor.Akn;
            double Dswv = EVNODORAnchor.Dswv;
            double DsLcol = EVNODORAnchor.DsLcol;
            double Dswcol = EVNODORAnchor.Dswcol;
            double MinBc = EVNODORAnchor.MinBcDict[currentConcreteClass];
            double MinLc = EVNODORAnchor.MinLcDict[currentConcreteClass];
            double MinBcol = EVNODORAnchor.MinBcolDict[currentConcreteClass];
            double MinHcol = EVNODORAnchor.MinHcolDict[currentConcreteClass];
            double MinBcbeam = EVNODORAnchor.MinBcbeamDict[currentConcreteClass];
            double MinHcbeam = EVNODORAnchor.MinHcbeamDict[currentConcreteClass];
            double Tm = EVNODORAnchor.Tm;
            double Lm = EVNODORAnchor.Lm;
            double thread = EVNODORAnchor.Thread;
            // Head宽度
            if (EVNODORHead != "H") EVNODORHead = "V"; // 默认情况下HSCHead为V
            // headB is the head size across the corbel width and headL its size in the depth
            // direction, where the layers are stacked. V puts F_EVNODOR across and G_EVNODOR in
            // depth; H swaps them.
            double headB = EVNODORHead == "V" ? F_EVNODOR : G_EVNODOR;
            double headL = EVNODORHead == "V" ? G_EVNODOR : F_EVNODOR;
            // 柱截面
            double intBcol = Position.Geometry.Bcol[Linear.mm];
            double intHcol = Position.Geometry.Hcol[Linear.mm];
            double intL1col = Position.Geometry.L1col[Linear.mm];
            double intL2col = Position.Geometry.L2col[Linear.mm];
            // 输入变量
            double Dsw = Position.ConstructiveSpec.Dsw[Linear.mm];
            double ColReDs = Position.ConstructiveSpec.ColReDs[Linear.mm];
            double SwShear = Position.ConstructiveSpec.SwShear[Linear.mm];
            double Sw = Position.ConstructiveSpec.Sw[Linear.mm];
            // 牛腿截面
            double intBc = Position.Geometry.Bc[Linear.mm];
            double intHc = Position.Geometry.Hc[Linear.mm];
            double intLc = Position.Geometry.Lc[Linear.mm];
            double intEvnodor = Position.Geometry.Evnodor[Linear.mm];
            double intLsc = Position.Geometry.Lsc[Linear.mm];
            // For beams and slabs the column width is replaced by the member width Bc, so the
            // offset (Bcol − Bc)/2 used below becomes zero.
            if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Slab)
                intBcol = intBc;
            // 支承板尺寸
            double A_L = Position.Geometry.A_L[Linear.mm];
            double B_L = Position.Geometry.B_L[Linear.mm];
            double D_L = Position.Geometry.D_L[Linear.mm];
            double Ac = Position.Geometry.Ac[Linear.mm];
            // Edge distances of the bearing plate: ad1 from the corbel start to the plate, ad2
            // from the plate to the corbel end. With Lc 400, Ac 200 and A_L 100, both are 150. ab1
            // and ab2 assume the plate centred across the width.
            double ad1 = Ac - A_L / 2;
            double ad2 = intLc - Ac - A_L / 2;
            double ab1 = (intBc - B_L) / 2; // 对称布置 = (Bc - B_L) / 2
            double ab2 = (intBc - B_L) / 2; // 对称布置 = (Bc - B_L) / 2
            // For beams and slabs, ad2 is measured within the support length A instead, less both
            // plate lengths A_L and A_L2.
            if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Slab)
                ad2 = Position.Geometry.A[Linear.mm] - A_L - Position.Geometry.A_L2[Linear.mm];
            // 材料强度
            double nu = 0.85;
            // Design strengths use gammaC and gammaS. fbd is rounded to three decimals before any
            // anchorage length divides by it, so those lengths follow the rounded value.
            double fcdValue = nu * fckValue / gammaC;
            double fctdValue = fctk005Value / 1.8;
            double eta1 = 1.0; // 高黏结的Eta1系数值
            double eta2 = 1.0;
            if (Position.ConstructiveSpec.BondCondition == 1) eta1 = 0.7; // 低黏结的Eta1系数值
            double fbdValue = 2.25 * eta1 * eta2 * fctk005Value / gammaC;
            fbdValue = Math.Round(fbdValue, 3);
            double fydValue = fykValue / gammaS;
            // Cmindur
            double Cmindur = 10;
            double deltaCdev = 10;
            // Sets the minimum cover and allowed deviation by exposure class. UserDefined and any
            // class not listed take the last case; UserDefined later switches to the nominal cover
            // instead.
            switch (Position.ConstructiveSpec.Expositionsklasse)
            {
                case EExposureClass.X0XC1:
                case EExposureClass.XC2:
                    Cmindur = 10; deltaCdev = 10;
                    break;
                case EExposureClass.XC3:
                case EExposureClass.XC4:
                    Cmindur = 20; deltaCdev = 15;
                    break;
                case EExposureClass.XD1:
                    Cmindur = 25; deltaCdev = 15;
                    break;
                default:
                    Cmindur = 40; deltaCdev = 15;
                    break;
            }
            // A reduced deviation lowers deltaCdev by 5, for example from 15 to 10 for XC3.
            if (Position.ConstructiveSpec.ReducedDeltaCdev == 1) deltaCdev = deltaCdev - 5;
            // EVNODOR initial position
            double deltaCdurStirrup = 10;
            // Cover to the column stirrup: a bar larger than Cmindur adds 10, otherwise deltaCdev.
            // Example with XC3 (Cmindur 20, deltaCdev 15), ColReDs 25 and Dsw 10: CvBst1 = 25 + 10
            // = 35, CvBst = 20 + 15 = 35, and CvBstMax = max(35, 35 − 10) = 35.
            double CvBstO = Math.Max(ColReDs, Cmindur);
            double CvBst1 = (CvBstO > Cmindur) ? (CvBstO + deltaCdurStirrup) : (CvBstO + deltaCdev);
            double CvBst2 = Math.Max(Dsw, Cmindur);
            double CvBst = (CvBst2 > Cmindur) ? (CvBst2 + deltaCdurStirrup) : (CvBst2 + deltaCdev);
            double CvBstMax = Math.Max(CvBst, CvBst1 - Dsw);
            // Side cover of the anchor shaft. It is at least the anchor's C_EVNODOR and leaves
            // room for the head, which overhangs the shaft by (headB − thread)/2 on each side.
            double CvEVNODOR = Math.Max(C_EVNODOR, Cmindur + deltaCdev + (headB - thread) / 2);
            // At a column, the anchor lies inside the stirrup (CvBstMax + Dsw). When the column is
            // not wider than the corbel plus two column bar diameters, ColReDs is added as well.
            if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FrameCorner)
                CvEVNODOR = (intBcol > intBc + 2 * ColReDs) ? Math.Max(CvEVNODOR, CvBstMax + Dsw) : Math.Max(CvEVNODOR, CvBstMax + Dsw + ColReDs);
            // Bending diameter of the stirrup: 4·Dsw below 20 mm and 7·Dsw from 20 mm, so Dsw 10
            // gives 40.
            double lSwOfCH = (Dsw < 20) ? (4 * Dsw) : (7 * Dsw);
            // 计算锚筋层的侧面净尺寸
            if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel)
            {
                if (CanUseHSCBG(EVNODORAnchor))
                {
                    // The offset Tm is added for EVNODOR-BG and for every corbel type except M. With
                    // EVNODOR-BG the side cover of the anchor layer is then at least 50 mm or
                    // 3·thread, whichever is larger.
                    CvEVNODOR += Tm;
                    // 要求HSC-BG或HSC-BG-S在锚筋层的侧面净尺寸不小于50毫米
                    double Cvmin = Math.Max(50, 3 * thread);
                    CvEVNODOR = Math.Max(CvEVNODOR, Cvmin);
                }
                else if (Position.ConstructiveSpec.CorbelType != "M") CvEVNODOR += Tm;
            }
            // Head covers are the shaft covers less the head overhang, so headB 40 on thread 20
            // takes 10 off the side cover. The top cover CvHo makes room both for the head and for
            // the stirrup above it.
            double CvBho = CvEVNODOR - (headB - thread) / 2;  // HSC头部侧面混凝土保护层
            double CvHo = Math.Max(Cmindur + deltaCdev + (headL - thread) / 2, CvBstMax + Dsw);   // Hsc上侧混凝土保护层
            double CvHoKopf = CvHo - (headL - thread) / 2;  // HSC头部上侧混凝土保护层
            // 以名义保护层计算
            double CvBst0 = Position.ConstructiveSpec.Cnom[Linear.mm];
            double CvEVNODOR0 = Math.Max(C_EVNODOR, CvBst0 + (headB - thread) / 2);
            if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FrameCorner)
                CvEVNODOR0 = (intBcol > intBc + 2 * ColReDs) ? Math.Max(CvEVNODOR0, CvBst0 + Dsw) : Math.Max(CvEVNODOR0, CvBst0 + Dsw + ColReDs);
            if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel)
            {
                if (CanUseHSCBG(EVNODORAnchor))
                {
                    CvEVNODOR0 += Tm;
                    // 要求HSC-BG或HSC-BG-S在锚筋层的侧面净尺寸不小于50毫米
                    double Cvmin = Math.Max(50, 3 * thread);
                    CvEVNODOR0 = Math.Max(CvEVNODOR0, Cvmin);
                }
                else if (Position.ConstructiveSpec.CorbelType != "M") CvEVNODOR0 += Tm;
            }
            double CvNo = CvEVNODOR0 - (headB - thread) / 2;
            double CvBno = Math.Max(CvBst0 + (headL - thread) / 2, CvBst0 + Dsw);
            double CvBnoKopf = CvBno - (headL - thread) / 2;

            // These res* values are the covers that all later checks read. Note that CvEVNODORKopf is
            // the head's side cover and CvEVNODOR is the shaft's side cover, while the _o values are
            // the top covers.
            double resCvBst = CvBstMax;
            double resCvEVNODORKopf = CvBho;
            double resCvEVNODOR = CvEVNODOR;
            double resCvEVNODORKopf_o = CvHoKopf;
            double resCvEVNODOR_o = CvHo;
            // For UserDefined, all five covers come from the Cnom set, so the two sets are never
            // mixed.
            if (Position.ConstructiveSpec.Expositionsklasse == EExposureClass.UserDefined)
            {
                resCvBst = CvBst0;
                resCvEVNODORKopf = CvNo;
                resCvEVNODOR = CvEVNODOR0;
                resCvEVNODORKopf_o = CvBnoKopf;
                resCvEVNODOR_o = CvBno;
            }

            // 柱头连接判断
            results.VCALPAR.minDsLCol = EVNODORAnchor.DsLcol;
            results.VCALPAR.lbrqdColL = EVNODORAnchor.DsLcol / 4 * fydValue / fbdValue;
            // Only corbels and frame corners can be column-head connections. The column bar's
            // anchorage length must exceed L1col less the stirrup cover, and L1col must not be
            // negative. L1col 300 and CvBst 35 leave 265, which is less than 1000, so the result
            // is true.
            if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FrameCorner)
                results.VCALPAR.IsColumnHeadConnection = results.VCALPAR.lbrqdColL > intL1col - resCvBst && intL1col >= 0;
            else
                results.VCALPAR.IsColumnHeadConnection = false;

            // At a column head, the anchor head must clear the bent column bar. x is measured
            // across the column from its side face and y downward. xStirrup is the column bar
            // inside the stirrup bend, and (xBend, yBend) is the centre of the bar's bend. The
            // head is moved across or down until it touches the bend circle.
            if (results.VCALPAR.IsColumnHeadConnection)
            {
                // 柱纵筋弯折处与HSC锚头的位置关系
                double dsLCol = results.VCALPAR.minDsLCol;
                // Bending diameter of the column bar, with the same 4·ds / 7·ds rule as for
                // stirrups. rBend is half of that diameter less half the anchor thread.
                double dbrLCol = dsLCol < 20 ? 4 * dsLCol : 7 * dsLCol;
                double rBend = (dbrLCol - thread) / 2;
                double xStirrup = resCvBst + Dsw + lSwOfCH / 2 - (lSwOfCH / 2 - ColReDs / 2) * Math.Sin(Math.PI / 4) + ColReDs / 2;
                double xHead = Math.Max(xStirrup, (intBcol - intBc) / 2 + resCvEVNODOR);
                double yHead = resCvEVNODORKopf_o + headL / 2;
                double xAnchor = (intBcol - intBc) / 2 + resCvEVNODOR + thread / 2;
                double xBend = xStirrup + dsLCol / 2 + dbrLCol / 2;
                // When the anchor lies more than six column-bar diameters in from the stirrup
                // bend, the bend is placed at the anchor position instead of at the stirrup
                // corner.
                if (xAnchor - xStirrup > 6 * dsLCol) xBend = (intBcol - intBc) / 2 + resCvEVNODOR + dbrLCol / 2;
                double yBend = resCvBst + dsLCol + dbrLCol / 2;
                // Applies when the bend lies beside the anchor, overlaps it in plan, and the head
                // sits above the bend. If the gap dy exceeds rBend, the anchor is moved toward the
                // bend and the head placed on its circle. In both cases, xHead is pushed to at
                // least the contact point less half the thread.
                if (xBend > xAnchor && xBend - dbrLCol / 2 >= xAnchor - thread / 2 && yHead + intL1col - resCvBst < yBend)
                {
                    double dy = yBend - yHead;
                    if (dy > rBend)
                    {
                        xAnchor = Math.Max(xAnchor, xBend - dbrLCol / 2 + thread / 2);
                        double dx = xBend - xAnchor;
                        dy = Math.Sqrt(rBend * rBend - dx * dx);
                        yHead = yBend - dy;
                    }
                    double xContact = xBend - Math.Sqrt(rBend * rBend - dy * dy);
                    xHead = Math.Max(xHead, xContact - thread / 2);
                }
                // A second case lowers only the head: when the head's underside reaches the top of
                // the bend, yHead is set on the bend circle at the anchor's horizontal distance
                // dx.
                if (xBend > xAnchor && yHead + intL1col - resCvBst < yBend && yHead - thread / 2 <= yBend - dbrLCol / 2)
                {
                    double dx = xBend - xAnchor;
                    yHead = yBend - Math.Sqrt(rBend * rBend - dx * dx);
                }
                // The covers are rebuilt from the moved head, removing the column overhang (Bcol −
                // Bc)/2 so they stay relative to the corbel side.
                resCvEVNODORKopf_o = yHead - headL / 2;
                resCvEVNODOR_o = yHead - thread / 2;
                resCvEVNODORKopf = xHead - (headB - thread) / 2 - (intBcol - intBc) / 2;
                resCvEVNODOR = xHead - (intBcol - intBc) / 2;
            }

            // Only corbels of types other than M leave the gap E_EVNODOR between two layers; every
            // other case uses 0.
            double E_EVNODOR_Value = Position.ConstructiveSpec.CorbelType == "M" ? 0 : E_EVNODOR;
            if (Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Corbel)
                E_EVNODOR_Value = 0;
            // d1 is the depth of the layer centroid: the top head cover plus half the stacked
            // heads and gap. With 2 layers, headL 40, E 20 and cover 45, d1 = 45 + 0.5·(80 + 20) =
            // 95. aH adds D_L, and Hc 500 gives d = 405.
            double d1 = resCvEVNODORKopf_o + 0.5 * (nLayer * headL + (nLayer - 1) * E_EVNODOR_Value);
            double aH = d1 + D_L;
            // d is the effective depth. RequiredEVNODOR overwrites it for two unequal layers.
            double d = intHc - d1;

            // 计算输出
            if (results != null)
            {
                // 材料属性计算值输出
                results.VCALPAR.fck = fckValue;
                results.VCALPAR.fctm = fctmValue;
                results.VCALPAR.fctk005 = fctk005Value;
                results.VCALPAR.fcd = fcdValue;
                results.VCALPAR.fctd = fctdValue;
                results.VCALPAR.fbd = fbdValue;
                results.VCALPAR.fyk = fykValue;
                results.VCALPAR.fyd = fydValue;
                results.VCALPAR.headB = headB;
                results.VCALPAR.headL = headL;
                results.VCALPAR.ad1 = ad1;
                results.VCALPAR.ad2 = ad2;
                results.VCALPAR.ab1 = ab1;
                results.VCALPAR.ab2 = ab2;
                //cover_concrete
                results.VCALPAR.Cmindur = Cmindur;
                results.VCALPAR.deltaCdev = deltaCdev;
                results.VCALPAR.CvBst = resCvBst;
                results.VCALPAR.CvEVNODORKopf = resCvEVNODORKopf;
                results.VCALPAR.CvEVNODOR = resCvEVNODOR;
                results.VCALPAR.CvEVNODORKopf_o = resCvEVNODORKopf_o;
                results.VCALPAR.CvEVNODOR_o = resCvEVNODOR_o;
                results.VCALPAR.d1 = d1;
                results.VCALPAR.aH = aH;
                results.VCALPAR.d = d;
            }
        }

        /// <summary>
        /// 混凝土抗压破坏极限
        /// </summary>
        /// <param name="EVNODORAnchor"></param>
        /// <param name="results"></param>
        private void ConcreteCcompressionFailure(IHSCAnchor EVNODORAnchor, IResults results)
        {
            // 本地变量
            double Bc = Position.Geometry.Bc[Linear.mm];
            double Hc = Position.Geometry.Hc[Linear.mm];
            double Lc = Position.Geometry.Lc[Linear.mm];
            double AL = Position.Geometry.A_L[Linear.mm];
            double BL = Position.Geometry.B_L[Linear.mm];
            double Ac = Position.Geometry.Ac[Linear.mm];
            double ad2 = results.VCALPAR.ad2;
            double ab1 = results.VCALPAR.ab1;
            double fcd = results.VCALPAR.fcd;
            // The loaded area AL·BL may spread to Ac1, each side widened by the smallest of the
            // plate size, the free edge ad2 or ab1, and Hc/2. AL 100, BL 200, ad2 150, ab1 50 and
            // Hc 400 give AL1 300 and BL1 300, so Ac1/Ac0 = 4.5 and FRdLP = 20000·fcd·2.12. The
            // factor is capped at 3.
            double Ac0 = AL * BL;
            double AL1 = AL + 2 * Math.Min(AL, Math.Min(ad2, Hc / 2));
            double BL1 = BL + 2 * Math.Min(BL, Math.Min(ab1, Hc / 2));
            double Ac1 = AL1 * BL1;
            double FRdLP = Ac0 * fcd * Math.Min(Math.Sqrt(Ac1 / Ac0), 3);
            double Fed = Position.DesignLoad.Fed[Pointload.N];
            // Beams and slabs load the plate with Ved instead of Fed.
            if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Slab)
                Fed = Position.DesignLoad.Ved[Pointload.N];
            // Beta is load over resistance. Here and in the other checks, a value above 1 means
            // the load exceeds the resistance.
            double Beta = Fed / FRdLP;

            // 输出
            if (results != null)
            {
                // FRdLP
                results.VCCF.Relevant = true;
                results.VCCF.Fed = Fed;
                results.VCCF.Ac0LP = Ac0;
                results.VCCF.Ac1LP = Ac1;
                results.VCCF.AL1 = AL1;
                results.VCCF.BL1 = BL1;
                results.VCCF.FRdLP = FRdLP;
                results.VCCF.Beta = Beta;
            }
        }

        /// <summary>
        /// 牛腿抗剪承载力校核
        /// </summary>
        /// <param name="EVNODORAnchor"></param>
        /// <param name="results"></param>
        private void QuerkrafttragfähigkeitKonsole(IHSCAnchor EVNODORAnchor, IResults results)
        {
            double fck = results.VCALPAR.fck;
            double d = results.VCALPAR.d;
            double intBc = Position.Geometry.Bc[Linear.mm];
            // v falls with fck but not below 0.5: fck 30 gives 0.55, and fck 50 and above give
            // 0.5. RequiredEVNODOR overwrites z, VRdmax and Beta when two unequal layers move d.
            double v = Math.Max(0.5, 0.7 - fck / 200);
            double z = 0.9 * d;
            double VRdmax = 0.5 * v * intBc * z * fck / gammaC;
            double Beta = Position.DesignLoad.Fed[Pointload.N] / VRdmax;

            // 输出
            if (results != null)
            {
                results.VSRC.v = v;
                results.VSRC.z = z;
                results.VSRC.VRdmax = VRdmax;
                results.VSRC.Beta = Beta;
            }
        }

        /// <summary>
        /// 计算所需的HSC锚筋
        /// </summary>
        /// <param name="EVNODORAnchor"></param>
        /// <param name="nLayer"></param>
        /// <param name="EVNODORHead"></param>
        /// <param name="results"></param>
        /// <param name="nEVNODOR2Verify">1/2层锚筋时需要限定锚筋数量，重新计算</param>
        private void RequiredEVNODOR(IHSCAnchor EVNODORAnchor, int nLayer, string EVNODORHead, IResults results, int nEVNODOR2Verify = 0)
        {
            // 本地变量
            double intHcol = Position.Geometry.Hcol[Linear.mm];
            // Finds the anchor count for the tie force, then raises it for spacing, minimum
            // reinforcement, two-layer anchorage and crack width. It also picks the anchor type,
            // length, Hzub and name. It calls VerifyKonsolbreite, VerankerungEVNODORKonsole and
            // RissbreiteNachweis inside its loops, so VCD, VHSCAC and VCW already hold values when
            // CalculateCorbel runs those checks again.
            double intBcol = Position.Geometry.Bcol[Linear.mm];
            double intL1col = Position.Geometry.L1col[Linear.mm];
            double intL2col = Position.Geometry.L2col[Linear.mm];
            double Dsw = Position.ConstructiveSpec.Dsw[Linear.mm];
            // 牛腿
            double intBc = Position.Geometry.Bc[Linear.mm];
            double intHc = Position.Geometry.Hc[Linear.mm];
            double intLc = Position.Geometry.Lc[Linear.mm];
            double Ac = Position.Geometry.Ac[Linear.mm];
            double D_L = Position.Geometry.D_L[Linear.mm];
            double B_L = Position.Geometry.B_L[Linear.mm];
            // 锚固件
            double E_EVNODOR = EVNODORAnchor.E_EVNODOR;
            double thread = EVNODORAnchor.Thread;
            double C_EVNODOR = EVNODORAnchor.C_EVNODOR;
            double L3 = EVNODORAnchor.L3;
            // 历史数据
            double fykValue = results.VCALPAR.fyk;
            double fydValue = results.VCALPAR.fyd;
            double fctm = results.VCALPAR.fctm;
            double CvBst = results.VCALPAR.CvBst;
            double CvEVNODOR = results.VCALPAR.CvEVNODOR;
            double headB = results.VCALPAR.headB;
            double headL = results.VCALPAR.headL;
            double z = results.VCALPAR.d;
            double z1 = results.VCALPAR.d1;
            double aH = results.VCALPAR.aH;
            double VRdmax = results.VSRC.VRdmax;
            // 剪压区计算
            double z0 = z * (1 - 0.4 * Position.DesignLoad.Fed[Pointload.N] / results.VSRC.VRdmax);
            // ① 所需HSC锚筋数量
            double Hed = Position.DesignLoad.Hed[Pointload.N];
            if (Position.ConstructiveSpec.IsObstructedBearing)
                Hed = Math.Max(Position.DesignLoad.Hed[Pointload.N], 0.2 * Position.DesignLoad.Fed[Pointload.N]);
            // Tie force from the vertical and horizontal loads. Fed 500000 N, Ac 200 and z0 400
            // give 500000·0.5 = 250000. Hed 100000 N with aH 100 adds 100000·500/400 = 125000, so
            // Zed = 375000 N.
            double Zed = Position.DesignLoad.Fed[Pointload.N] * Math.Max(0.4, Ac / z0) + Hed * (aH + z0) / z0;
            double AsHSCerf = Zed / fydValue;
            double AsEVNODOR1 = Math.PI / 4 * Math.Pow(thread, 2);
            // Count from the steel area: thread 20 has 314.2 mm² per anchor, so 862 mm² needs 3.
            // The count is at least 2, or 4 with two layers.
            int nHSCerf = (int)Math.Ceiling(AsHSCerf / AsEVNODOR1);
            if (nHSCerf < 2) nHSCerf = 2;
            if (nLayer == 2 && nHSCerf < 4) nHSCerf = 4;
            // ② 锚筋最大中心间距
            double estEVNODOR = 300;
            // Enough anchors that the centre spacing across the usable width stays at or below 300
            // mm. Bc 400, cover 50 and thread 20 leave 280 mm, so ceil(0.93) + 1 = 2.
            int nHSCmax = (int)Math.Ceiling((intBc - 2 * CvEVNODOR - thread) / estEVNODOR) + 1;
            int nEVNODOR = Math.Max(nHSCerf, nHSCmax);
            // 指定锚筋数量
            if (nEVNODOR2Verify >= (nLayer == 2 ? 4 : 2))
            {
                nEVNODOR = nEVNODOR2Verify;
            }
            // ③ 锚筋净间距d2
            double d2 = Math.Max(20 - (headB - thread), thread - (headB - thread));
            if (Position.ConstructiveSpec.CorbelType == "M") d2 = Math.Max(d2, 0);
            else d2 = Math.Max(d2, E_EVNODOR);
            // 设置第1和第2层HSC的数量
            int nEVNODOR1 = nEVNODOR;
            int nEVNODOR2 = 0;
            // 每层锚筋的最大数量
            int nHSCmCH = (int)Math.Floor((intBc - 2 * CvEVNODOR + (headB - thread) + d2) / (headB + d2));
            // 只有两层才会调整nEVNODOR1和nEVNODOR2
            if (nLayer == 2)
            {
                // The second layer takes whatever exceeds one layer, but at least 2, so a total of
                // 5 with room for 8 splits into 3 + 2. A first layer below the spacing minimum is
                // raised and the total grows, unless the count is fixed.
                nEVNODOR2 = nEVNODOR - nHSCmCH < 2 ? 2 : nEVNODOR - nHSCmCH;
                nEVNODOR1 = nEVNODOR - nEVNODOR2;
                if (nEVNODOR1 < nHSCmax && nEVNODOR2Verify == 0)
                {
                    nEVNODOR1 = nHSCmax;
                    nEVNODOR = nEVNODOR1 + nEVNODOR2;
                }
            }

            // 双层锚筋: 重新计算d1和z0
            if (nLayer == 2 && nEVNODOR1 != nEVNODOR2)
            {
                double E_EVNODOR_Value = Position.ConstructiveSpec.CorbelType == "M" ? 0 : E_EVNODOR;
                // Centres of the first and second layer below the top: cover 45, headL 40 and E 20
                // give 65 and 125. So 3 + 2 anchors put d1 at (195 + 250)/5 = 89.
                double CvEVNODOR3 = results.VCALPAR.CvEVNODORKopf_o + 0.5 * headL;
                double CvEVNODOR4 = results.VCALPAR.CvEVNODORKopf_o + 1.5 * headL + E_EVNODOR_Value;
                int layerEVNODOR2Crt = 0;
                while (layerEVNODOR2Crt < nHSCmCH - 2)
                {
                    // These writes replace the d1, aH, d, z, VRdmax and Beta stored earlier, so
                    // every later check uses the two-layer centroid.
                    results.VCALPAR.d1 = (nEVNODOR1 * CvEVNODOR3 + nEVNODOR2 * CvEVNODOR4) / nEVNODOR;
                    results.VCALPAR.aH = results.VCALPAR.d1 + D_L;
                    results.VCALPAR.d = intHc - results.VCALPAR.d1;
                    results.VSRC.z = 0.9 * results.VCALPAR.d;
                    results.VSRC.VRdmax = 0.5 * results.VSRC.v * intBc * results.VSRC.z * results.VCALPAR.fck / gammaC;
                    results.VSRC.Beta = Position.DesignLoad.Fed[Pointload.N] / results.VSRC.VRdmax;

                    z0 = results.VCALPAR.d * (1 - 0.4 * Position.DesignLoad.Fed[Pointload.N] / results.VSRC.VRdmax);
                    Zed = Position.DesignLoad.Fed[Pointload.N] * Math.Max(0.4, Ac / z0) + Hed * (results.VCALPAR.aH + z0) / z0;
                    AsHSCerf = Zed / fydValue;
                    int nHSCerf2 = (int)Math.Ceiling(AsHSCerf / AsEVNODOR1);
                    if (nHSCerf2 < 4) nHSCerf2 = 4;
                    int nEVNODOR3 = Math.Max(nHSCerf2, nHSCmax);
                    if (nEVNODOR3 == nEVNODOR) break;
                    // 重新计算
                    nEVNODOR2 = nEVNODOR3 - nHSCmCH < 2 ? 2 : nEVNODOR3 - nHSCmCH;
                    nEVNODOR1 = nEVNODOR3 - nEVNODOR2;
                    double nHSCd1 = (nEVNODOR1 * CvEVNODOR3 + nEVNODOR2 * CvEVNODOR4) / nEVNODOR3;
                    if (nHSCd1 > results.VCALPAR.d1) break;
                    nEVNODOR = nEVNODOR3;
                    layerEVNODOR2Crt++;
                }
            }
            // 最小配筋验证
            double CvZ = intHc / 2 - results.VCALPAR.d1;
            double Wc = intBc * intHc * intHc / 6;
            double AsHSCmin = (fctm * Wc + Zed * (z0 - CvZ - Wc / (intHc * intBc))) / (z0 * fykValue);
            if (AsHSCmin > nEVNODOR * AsEVNODOR1)
            {
                nEVNODOR = (int)Math.Ceiling(AsHSCmin / AsEVNODOR1);
            }
            double AsEVNODOR = nEVNODOR * AsEVNODOR1;
            double Beta = AsHSCerf / AsEVNODOR;
            // Zed must be stored before the anchorage check, which reads it from VHSCCS.
            results.VHSCCS.Zed = Zed;

            // 双层锚筋: 锚固不满足时增加锚筋数量
            if (nLayer == 2)
            {
                results.VHSCCS.nHSCvorh = nEVNODOR;
                VerifyKonsolbreite(EVNODORAnchor, nLayer, results);
                VerankerungEVNODORKonsole(EVNODORAnchor, nLayer, results);
                int nEVNODORAnchorage = nEVNODOR;
                double AsEVNODORAnchorage = nEVNODORAnchorage * AsEVNODOR1;
                while (results.VHSCAC.Beta > 1)
                {
                    nEVNODORAnchorage++;
                    results.VHSCCS.nHSCvorh = nEVNODORAnchorage;
                    VerifyKonsolbreite(EVNODORAnchor, nLayer, results);
                    VerankerungEVNODORKonsole(EVNODORAnchor, nLayer, results);
                    AsEVNODORAnchorage = nEVNODORAnchorage * AsEVNODOR1;
                    if (results.VCD.IsFailed) break;
                }
                if (results.VHSCAC.Beta <= 1 && !results.VCD.IsFailed)
                {
                    nEVNODOR = nEVNODORAnchorage;
                    AsEVNODOR = AsEVNODORAnchorage;
                    Beta = AsHSCerf / AsEVNODOR;
                }
            }

            // 弯折锚筋的锚固长度
            double dbr = 15 * thread;
            double L_EVNODOR_0 = dbr / 2 + thread + 2 * thread + EVNODORAnchor.Lm;
            double Zsdvorh = Zed / AsEVNODOR;
            // Anchorage lengths of the bent leg. The required length comes from the actual steel
            // stress Zed/As, not below max(10·thread, 0.3 of the full-stress length). It is
            // multiplied by 1.4 below thread 16 or 2.0 otherwise, and kept at least 200, 15·thread
            // and 0.3·clrd of the full length. lEVNODORLeg adds the thread and half the bend.
            double lbrqd = thread / 4 * (Zsdvorh / results.VCALPAR.fbd);     // lbrqd = ds / 4 * (sigmaSd / fbd)
            double minleBHSG = Math.Max(10 * thread, 0.3 * (thread / 4) * (results.VCALPAR.fyd / results.VCALPAR.fbd));
            double lbrqdBHSG = Math.Max(minleBHSG, lbrqd);
            double clrdBHSG = thread < 16 ? 1.4 : 2.0;
            double minleHSG = Math.Max(0.3 * clrdBHSG * (thread / 4) * (results.VCALPAR.fyd / results.VCALPAR.fbd), 15 * thread);
            minleHSG = Math.Max(200, minleHSG);
            double lbrqdHSG = Math.Max(clrdBHSG * lbrqdBHSG, minleHSG);
            double lEVNODORLeg = lbrqdHSG + thread + dbr / 2;
            // minL2col is the length of column below the corbel that the leg needs. Two layers
            // outside type M reduce it by E_EVNODOR + headL. A negative L2col skips this test
            // later.
            double minL2col = results.VCALPAR.CvEVNODOR_o + lEVNODORLeg + CvBst - intHc;
            if (nLayer == 2) minL2col -= Position.ConstructiveSpec.CorbelType == "M" ? 0 : E_EVNODOR + results.VCALPAR.headL;
            // 锚固区箍筋
            double sMax = 0.6 * Math.Min(intHcol, intBcol);
            sMax = Math.Min(sMax, 0.6 * Position.ConstructiveSpec.Sw[Linear.mm]);
            sMax = Math.Min(sMax, 7.2 * Position.ConstructiveSpec.ColReDs[Linear.mm]);
            sMax = Math.Min(sMax, 180);
            sMax = Math.Min(sMax, 150);
            double AsSwerf = AsHSCerf / 2;
            // Stirrups for half the required anchor area, two legs each: 431 mm² with Dsw 10 (157
            // mm² per stirrup) needs 3, spaced over a third of the leg length. With one stirrup
            // the double division gives infinity, so sMax is used.
            int nSwerf = (int)Math.Ceiling(AsSwerf / (2 * Math.PI * Dsw * Dsw / 4));
            double sSwerf = lbrqdHSG / 3 / (nSwerf - 1);
            double sSw = Math.Min(sSwerf, sMax);
            // Rows over that third at spacing sSw, rounded up and counting both ends. nSw0 counts
            // two stirrups per row, and Sw0 is the even spacing that results.
            int nSw0Row = (int)Math.Ceiling(lbrqdHSG / 3 / sSw + 1);
            int nSw0 = 2 * nSw0Row;
            double Sw0 = lbrqdHSG / 3 / (nSw0Row - 1);

            // Recomputed with the final d1, which the two-layer loop may have changed, for the
            // reported minimum. AsHSCmax is 8 % of the corbel section, 16000 mm² for 400 × 500.
            CvZ = intHc / 2 - results.VCALPAR.d1;
            AsHSCmin = (fctm * Wc + Zed * (z0 - CvZ - Wc / (intHc * intBc))) / (z0 * fykValue);
            double AsHSCmax = 0.08 * intHc * intBc;
            results.VHSCCS.nHSCvorh = nEVNODOR;
            results.VHSCCS.z0 = z0;

            // 裂缝宽度不满足时增加锚筋数量
            if (nEVNODOR2Verify < (nLayer == 2 ? 4 : 2))
            {
                RissbreiteNachweis(EVNODORAnchor, results);
                int nEVNODORCrack = nEVNODOR;
                double AsEVNODORCrack = nEVNODORCrack * AsEVNODOR1;
                while (results.VCW.IsFailed)
                {
                    nEVNODORCrack++;
                    results.VHSCCS.nHSCvorh = nEVNODORCrack;
                    RissbreiteNachweis(EVNODORAnchor, results);
                    VerifyKonsolbreite(EVNODORAnchor, nLayer, results);
                    AsEVNODORCrack = nEVNODORCrack * AsEVNODOR1;
                    if (results.VCD.IsFailed || AsEVNODORCrack > AsHSCmax) break;
                }
                if (!results.VCW.IsFailed && !results.VCD.IsFailed && AsEVNODORCrack < AsHSCmax)
                {
                    nEVNODOR = nEVNODORCrack;
                    AsEVNODOR = AsEVNODORCrack;
                    Beta = AsHSCerf / AsEVNODOR;
                }
            }

            // HSC类型
            string EVNODORType = "EVNODOR-HD";
            string EVNODORType2 = "EVNODOR-A";
            double Tj = Position.Geometry.Tj[Linear.mm];
            double Hzub = 0;
            results.VHSCCS.FormworkAccessories = Position.ConstructiveSpec.FormworkAccessories;
            // Hzub is first chosen by the formwork accessory, then reset by thread: 25 with any
            // accessory takes HzubN, and 14 takes HzubK. 12, 16 and 20 take HzubK only with
            // ZBBG22; otherwise they keep the first choice. Every other thread gets 0. Thread 16
            // with ZBBG20 keeps HzubM, and thread 25 without accessories ends at 0.
            if (Position.ConstructiveSpec.FormworkAccessories == EFormworkAccessories.ZBBG22)
                Hzub = EVNODORAnchor.HzubN;
            else if (Position.ConstructiveSpec.FormworkAccessories == EFormworkAccessories.ZBBG20)
                Hzub = EVNODORAnchor.HzubM;
            else if (Position.ConstructiveSpec.FormworkAccessories == EFormworkAccessories.ZBBG16)
                Hzub = EVNODORAnchor.HzubK;
            if (EVNODORAnchor.Thread == 25 && Position.ConstructiveSpec.FormworkAccessories != EFormworkAccessories.NoFormworkAccessories)
                Hzub = EVNODORAnchor.HzubN;
            else if (EVNODORAnchor.Thread == 14)
                Hzub = EVNODORAnchor.HzubK;
            else if (EVNODORAnchor.Thread == 12 || EVNODORAnchor.Thread == 16 || EVNODORAnchor.Thread == 20)
            {
                if (Position.ConstructiveSpec.FormworkAccessories == EFormworkAccessories.ZBBG22)
                    Hzub = EVNODORAnchor.HzubK;
            }
            else
                Hzub = 0;
            // Type M corbels use EVNODOR-HD alone. An HBS-05-SG with EVNODOR-A is used only where EVNODOR-BG
            // or a column-head connection applies and the bent anchor fits the column.
            string Corbel = Position.ConstructiveSpec.CorbelType;
            if (Corbel == "M")
            {
                EVNODORType2 = "";
                if (Position.ConstructiveSpec.IsDoubleCorbel) EVNODORType = "EVNODOR-HD";
                else if (CanUseHSCBG(EVNODORAnchor) || results.VCALPAR.IsColumnHeadConnection)
                {
                    // The bent straight part must fit the column height less the stirrup cover,
                    // the stirrup, and one thread per extra layer. L2col must also be negative or
                    // long enough for the leg. Otherwise EVNODOR-HD stays, and the comment makes
                    // VerankerungEVNODORStuetze report failure.
                    if (L_EVNODOR_0 < intHcol - CvBst - Dsw - (nLayer - 1) * thread && (intL2col < 0 || intL2col >= minL2col))
                    {
                        EVNODORType = "HBS-05-SG";
                        EVNODORType2 = "EVNODOR-A";
                    }
                    else results.VHSCACOL.Comment = "invalid column size for HBS-05-SG";
                }
            }
            else
            {
                // Double corbels of the other types take EVNODOR-SD. Single ones where CanUseHSCBG
                // or a column-head connection applies start as EVNODOR-S and become HBS-05-SG if
                // the bent part fits. Type T also loses Tj from the room, and types other than T,
                // K, R, G and S get the invalid-size comment.
                if (Position.ConstructiveSpec.IsDoubleCorbel) EVNODORType = "EVNODOR-SD";
                else
                {
                    if (CanUseHSCBG(EVNODORAnchor) || results.VCALPAR.IsColumnHeadConnection)
                    {
                        EVNODORType = "EVNODOR-S";
                        if (intL2col < 0 || intL2col >= minL2col)
                        {
                            if ((Corbel == "T" && L_EVNODOR_0 < intHcol - Tj - Hzub - CvBst - Dsw - (nLayer - 1) * thread)
                                || ((Corbel == "K" || Corbel == "R" || Corbel == "G" || Corbel == "S") && L_EVNODOR_0 < intHcol - Hzub - CvBst - Dsw - (nLayer - 1) * thread))
                                EVNODORType = "HBS-05-SG";
                            else results.VHSCACOL.Comment = "invalid column size for HBS-05-SG";
                        }
                        else results.VHSCACOL.Comment = "invalid column size for HBS-05-SG";
                    }
                    else EVNODORType = "EVNODOR-S";
                }
            }
            // 锚筋长度
            double L_EVNODOR = intHcol + intLc - 2 * CvBst;
            // L_EVNODOR_2 runs along the corbel plus L3 and Hzub, less the stirrup cover; type T
            // adds Tj.
            double L_EVNODOR_2 = intLc + L3 + Hzub - CvBst;
            if (Corbel == "T") L_EVNODOR_2 = intLc + Tj + Hzub + L3 - CvBst;
            if (EVNODORType == "EVNODOR-SD")
            {
                if (Corbel == "T") L_EVNODOR = intHcol - 2 * Tj - 2 * Hzub;
                else if (Corbel == "K" || Corbel == "R" || Corbel == "G" || Corbel == "S") L_EVNODOR = intHcol - 2 * Hzub;
            }
            else if (EVNODORType == "EVNODOR-S")
            {
                if (Corbel == "T") L_EVNODOR = intHcol - Tj - Hzub - CvBst;
                else if (Corbel == "K" || Corbel == "R" || Corbel == "G" || Corbel == "S") L_EVNODOR = intHcol - Hzub - CvBst;
                else L_EVNODOR = intHcol - CvBst;
            }
            else if (EVNODORType == "EVNODOR-A")
            {
                L_EVNODOR = intHcol - CvBst + z;
            }
            else if (EVNODORType == "EVNODOR-HD")
            {
                if (Position.ConstructiveSpec.IsDoubleCorbel) L_EVNODOR = intHcol + 2 * intLc - 2 * CvBst;
            }

            // The name joins the type and the thread, for example "EVNODOR-S-20".
            // thread.ToString("#") rounds to a whole number.
            string EVNODOR2Set1 = String.Format("{0}-{1}", EVNODORType, thread.ToString("#"));
            string EVNODOR2Set2 = "";
            if (EVNODORType2 != "") EVNODOR2Set2 = String.Format("{0}-{1}", EVNODORType2, thread.ToString("#"));
            double XHSCBG = L_EVNODOR_0;
            // 弯折锚筋
            if (EVNODORType == "EVNODOR-H-G" || EVNODORType == "HBS-05-SG")
            {
                if (EVNODORType == "EVNODOR-H-G") Hzub = 0;
                double rBend = dbr / 2 + thread / 2;
                double lArc = Math.PI * rBend / 2;
                double lLeg = lbrqdHSG;
                double lStraight = intHcol + intLc - 2 * CvBst - dbr / 2 - thread - Dsw - Hzub;
                if (EVNODORType == "HBS-05-SG")
                {
                    if (Corbel == "T") lStraight = intHcol - Tj - Hzub - CvBst - Dsw;
                    else if (Corbel == "K" || Corbel == "R" || Corbel == "G" || Corbel == "S") lStraight = intHcol - Hzub - CvBst - Dsw;
                    else lStraight = intHcol - CvBst - Dsw;
                    lStraight -= dbr / 2 + thread;
                }
                L_EVNODOR = lStraight + lArc + lLeg;
                XHSCBG = lStraight + thread + dbr / 2;
                EVNODOR2Set1 = String.Format("{0}-{1}-{2}-{3}-{4}", EVNODORType, thread.ToString("#"), (lStraight + dbr / 2 + thread).ToString("#"),
                    (lLeg + dbr / 2 + thread).ToString("#"), dbr.ToString("#"));
            }
            double Ac_z0 = Position.Geometry.Ac[Linear.mm] / z0;

            // 输出
            if (results != null)
            {
                results.VHSCCS.z0 = z0;
                results.VHSCCS.Ac_z0 = Ac_z0;
                results.VHSCCS.BL_vorh = B_L;
                results.VHSCCS.BL_min = intBc - 2 * results.VCALPAR.CvEVNODOR - results.VCALPAR.d1;
                results.VHSCCS.Zed = Zed;
                results.VHSCCS.Hed = Hed;
                results.VHSCCS.VRdmax = VRdmax;
                results.VHSCCS.AsHSCerf = AsHSCerf;
                results.VHSCCS.nHSCerf = nHSCerf;
                results.VHSCCS.AsHSCmax = AsHSCmax;
                results.VHSCCS.AsHSCmin = AsHSCmin;
                results.VHSCCS.AsHSCvorh = AsEVNODOR;
                results.VHSCCS.nHSCvorh = nEVNODOR;
                results.VHSCCS.Zs1 = CvZ;
                results.VHSCCS.Wc = Wc;
                // 输出结果合计
                results.VHSCCS.L_EVNODOR = L_EVNODOR;
                results.VHSCCS.L_EVNODOR_2 = L_EVNODOR_2;
                results.VHSCCS.nLayer = nLayer;
                results.VHSCCS.DA = thread;
                results.VHSCCS.EVNODORHead = EVNODORHead;
                results.VHSCCS.EVNODORType = EVNODORType;
                results.VHSCCS.EVNODORType2 = EVNODORType2;
                results.VHSCCS.Hzub = Hzub;
                // The reported accessory follows the thread as Hzub does. 25 with any accessory
                // reports ZBBG22, and 14 with any accessory reports ZBBG16. 12, 16 and 20 with
                // ZBBG22 report ZBBG16; otherwise they keep the value set above. Any other thread
                // reports none.
                if (EVNODORAnchor.Thread == 25 && Position.ConstructiveSpec.FormworkAccessories != EFormworkAccessories.NoFormworkAccessories)
                    results.VHSCCS.FormworkAccessories = EFormworkAccessories.ZBBG22;
                else if (EVNODORAnchor.Thread == 14)
                {
                    if (Position.ConstructiveSpec.FormworkAccessories != EFormworkAccessories.NoFormworkAccessories)
                        results.VHSCCS.FormworkAccessories = EFormworkAccessories.ZBBG16;
                }
                else if (EVNODORAnchor.Thread == 12 || EVNODORAnchor.Thread == 16 || EVNODORAnchor.Thread == 20)
                {
                    if (Position.ConstructiveSpec.FormworkAccessories == EFormworkAccessories.ZBBG22)
                        results.VHSCCS.FormworkAccessories = EFormworkAccessories.ZBBG16;
                }
                else results.VHSCCS.FormworkAccessories = EFormworkAccessories.NoFormworkAccessories;
                results.VHSCCS.Beta = Beta;

                results.VHSCCS.Sw0 = Sw0;
                results.VHSCCS.nSw0 = nSw0;
                results.VHSCCS.XHSCBG = XHSCBG;
                results.VHSCCS.YHSCBG = lEVNODORLeg;
                results.SelectedEVNODOR = EVNODOR2Set1;
                results.SelectedEVNODOR2 = EVNODOR2Set2;
            }
        }

        /// <summary>
        /// 牛腿宽度校核
        /// </summary>
        /// <param name="EVNODORAnchor"></param>
        /// <param name="nLayer"></param>
        /// <param name="results"></param>
        private void VerifyKonsolbreite(IHSCAnchor EVNODORAnchor, int nLayer, IResults results)
        {
            // 本地变量
            double intBcol = Position.Geometry.Bcol[Linear.mm];
            double intBc = Position.Geometry.Bc[Linear.mm];
            double intHc = Position.Geometry.Hc[Linear.mm];
            double intLc = Position.Geometry.Lc[Linear.mm];
            double thread = EVNODORAnchor.Thread;
            double E_EVNODOR = EVNODORAnchor.E_EVNODOR;
            double CvEVNODOR = results.VCALPAR.CvEVNODOR;
            double CvEVNODORKopf = results.VCALPAR.CvEVNODORKopf;
            double headB = results.VCALPAR.headB;
            int nHSCvorh = results.VHSCCS.nHSCvorh;
            double ColReDs = Position.ConstructiveSpec.ColReDs[Linear.mm];
            double cnom = Position.ConstructiveSpec.Cnom[Linear.mm];
            double Dsw = Position.ConstructiveSpec.Dsw[Linear.mm];
            double lSwOfCH = (Dsw < 20) ? (4 * Dsw) : (7 * Dsw);
            double CvHSClSwOfCHHalf = cnom + Dsw + lSwOfCH / 2 - (lSwOfCH / 2 - ColReDs / 2) * Math.Sin(Math.PI / 4) + ColReDs / 2;
            // At a column without a head connection, the column bar inside the stirrup bend may
            // sit further in than the anchor. Its position then sets the head side cover for this
            // width check.
            if (CvHSClSwOfCHHalf > (intBcol - intBc) / 2 + CvEVNODOR
                && !results.VCALPAR.IsColumnHeadConnection
                && (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FrameCorner))
                CvEVNODORKopf = CvHSClSwOfCHHalf - (intBcol - intBc) / 2;
            // The same clear head gap as d2 in RequiredEVNODOR, except that every non-corbel type
            // also uses the 0 floor.
            double zbEVNODOR = Math.Max(20 - (headB - thread), thread - (headB - thread)); // 锚头净间距限值
            if (Position.ConstructiveSpec.CorbelType == "M" || Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Corbel) zbEVNODOR = Math.Max(zbEVNODOR, 0);
            else zbEVNODOR = Math.Max(zbEVNODOR, E_EVNODOR);
            // Bcerf is two side covers, n heads and n − 1 gaps: 3 heads of 40 with gaps of 20 and
            // covers of 40 need 80 + 120 + 40 = 240 mm.
            double Bcerf = 2 * CvEVNODORKopf + nHSCvorh * headB + (nHSCvorh - 1) * zbEVNODOR;
            if (results.VHSCCS.EVNODORType == "EVNODOR-H-G" || results.VHSCCS.EVNODORType == "HBS-05-SG")
            {
                // Bent types need max(50, 3·thread) from the column side to the anchor. Any
                // shortfall of the column overhang plus cover is added to the width.
                double adjustValue = Math.Max(50, 3 * thread);
                double bgSys = adjustValue - (intBcol - intBc) / 2 - CvEVNODOR;
                if (bgSys > 0)
                    Bcerf += bgSys;
            }
            int nEVNODOR = nHSCvorh;
            int nEVNODOR1 = nHSCvorh;
            int nEVNODOR2 = 0;
            if (nLayer == 2)
            {
                // With two layers, the second layer takes the excess over one layer's capacity, at
                // least 2 and at most a full layer. The wider layer sets Bcerf.
                int nHSCmCH = (int)Math.Floor((intBc - 2 * CvEVNODORKopf + zbEVNODOR) / (headB + zbEVNODOR));
                nEVNODOR2 = nEVNODOR - nHSCmCH < 2 ? 2 : Math.Min(nEVNODOR - nHSCmCH, nHSCmCH);
                nEVNODOR1 = nEVNODOR - nEVNODOR2;
                Bcerf = 2 * CvEVNODORKopf + Math.Max(nEVNODOR1, nEVNODOR2) * headB + (Math.Max(nEVNODOR1, nEVNODOR2) - 1) * zbEVNODOR;
            }

            // Beta is the needed width over the actual width. It overwrites VCD.Beta, which
            // VerifyKonsolHoehe then raises to its height ratio if larger, so the width check must
            // run first.
            double ratioBcerf = Bcerf / intBc;

            // 输出
            if (results != null)
            {
                results.VCD.zbEVNODOR = zbEVNODOR;
                results.VCD.Bcerf = Bcerf;
                results.VCD.nHSCvorh = nEVNODOR;
                results.VCD.nEVNODOR1 = nEVNODOR1;
                results.VCD.nEVNODOR2 = nEVNODOR2;
                results.VCD.Beta = ratioBcerf;
            }
        }

        /// <summary>
        /// 牛腿高度校核
        /// </summary>
        /// <param name="EVNODORAnchor"></param>
        /// <param name="nLayer"></param>
        /// <param name="results"></param>
        private void VerifyKonsolHoehe(IHSCAnchor EVNODORAnchor, int nLayer, IResults results)
        {
            // 牛腿
            double intBc = Position.Geometry.Bc[Linear.mm];
            double intHc = Position.Geometry.Hc[Linear.mm];
            double intEvnodor = Position.Geometry.Evnodor[Linear.mm];
            // 历史数据
            double d1 = results.VCALPAR.d1;
            double fck = results.VCALPAR.fck;
            double CvEVNODORKopf = results.VCALPAR.CvEVNODORKopf;
            double headL = results.VCALPAR.headL;
            double Fed = Position.DesignLoad.Fed[Pointload.N];
            // 计算过程中间变量
            double v = Math.Max(0.7 - fck / 200, 0.5);
            // Folds the factors into one, so CvRm1 = gammaC·Fed/(0.5·0.9·fck·Bc·v).
            double gammaCValue = gammaC / 0.5 / 0.9;
            double CvRm1 = gammaCValue * Fed / (fck * intBc * v);
            // Depth needed for the heads: half a head with one layer, or a head plus half the gap
            // with two, each plus CvEVNODORKopf.
            double CvEVNODORKopfd_vorh = nLayer == 2 ? 0.5 * EVNODORAnchor.E_EVNODOR + headL + CvEVNODORKopf : 0.5 * headL + CvEVNODORKopf;
            // The required height is d1 plus the larger of the two. The usable height is Hc less
            // Evnodor, and the ratio only ever raises VCD.Beta.
            double Hcerf = d1 + Math.Max(CvRm1, CvEVNODORKopfd_vorh);

            double Hszul = intHc - intEvnodor;
            double betaHK = Hcerf / Hszul;

            // 输出
            if (results != null)
            {
                results.VCD.Hcerf = Hcerf;
                results.VCD.Beta = Math.Max(results.VCD.Beta, betaHK);
            }
        }

        /// <summary>
        /// 牛腿内HSC锚固校核
        /// </summary>
        /// <param name="EVNODORAnchor"></param>
        /// <param name="nLayer"></param>
        /// <param name="results"></param>
        private void VerankerungEVNODORKonsole(IHSCAnchor EVNODORAnchor, int nLayer, IResults results)
        {
            // 本地变量
            string Concrete = Position.ConstructiveSpec.Concrete;
            double Bc = Position.Geometry.Bc[Linear.mm];
            double Hc = Position.Geometry.Hc[Linear.mm];
            double Lc = Position.Geometry.Lc[Linear.mm];
            double ALc = Position.Geometry.A_L[Linear.mm];
            double BLc = Position.Geometry.B_L[Linear.mm];
            double Ac = Position.Geometry.Ac[Linear.mm];
            // x1 runs from the far edge of the bearing plate to the corbel end: Lc 400, Ac 200 and
            // A_L 100 give 150.
            double x1 = Lc - Ac - ALc / 2;
            double thread = EVNODORAnchor.Thread;
            double E_EVNODOR = EVNODORAnchor.E_EVNODOR;
            double H_EVNODOR = EVNODORAnchor.H_EVNODOR;
            double Akn = EVNODORAnchor.Akn;
            double MinBcDict = EVNODORAnchor.MinBcDict[Concrete];
            double MinLcDict = EVNODORAnchor.MinLcDict[Concrete];
            // 历史数据
            double fyk = results.VCALPAR.fyk;
            double fctm = results.VCALPAR.fctm;
            double fcd = results.VCALPAR.fcd;
            double fbd = results.VCALPAR.fbd;
            double headB = results.VCALPAR.headB;
            double headL = results.VCALPAR.headL;
            double d1 = results.VCALPAR.d1;
            double CvEVNODOR = results.VCALPAR.CvEVNODOR;
            double CvBst = results.VCALPAR.CvBst;
            double CvEVNODORKopf = results.VCALPAR.CvEVNODORKopf;
            double CvEVNODORKopf_o = results.VCALPAR.CvEVNODORKopf_o;
            int nEVNODOR1 = results.VCD.nEVNODOR1;
            int nEVNODOR2 = results.VCD.nEVNODOR2;
            double zeta = results.VHSCCS.z0;
            int nHSCvorh = results.VHSCCS.nHSCvorh;
            double Zed = results.VHSCCS.Zed;
            double E_EVNODOR_Value = Position.ConstructiveSpec.CorbelType == "M" ? 0 : E_EVNODOR;
            if (Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Corbel)
                E_EVNODOR_Value = 0;
            // 计算值
            double zbEVNODOR = (Bc - 2 * CvEVNODORKopf - nEVNODOR1 * headB) / (nEVNODOR1 - 1);
            // Pressure area behind the heads. Its length is headL, widened by up to headL on each
            // side, limited by the top cover. Its width covers all heads, with each edge counted
            // up to headB or the side cover, and each gap up to 2·headB, 2·cover or the actual
            // gap. A second layer adds a strip of headL + E_EVNODOR.
            double lbEVNODOREffktiv = headL + 2 * Math.Min(headL, CvEVNODORKopf_o);
            double BbEVNODOREffktiv = 2 * Math.Min(headB, CvEVNODORKopf) + nEVNODOR1 * headB + (nEVNODOR1 - 1) * Math.Min(Math.Min(2 * headB, 2 * CvEVNODORKopf), zbEVNODOR);
            double lbEVNODOREffktiv2 = 0;
            double BbEVNODOREffktiv2 = 0;
            if (nEVNODOR2 > 0)
            {
                lbEVNODOREffktiv2 = headL + E_EVNODOR_Value;
                BbEVNODOREffktiv2 = 2 * Math.Min(headB, CvEVNODORKopf) + nEVNODOR2 * headB + (nEVNODOR2 - 1) * Math.Min(Math.Min(2 * headB, 2 * CvEVNODORKopf), zbEVNODOR);
            }
            double Ac1 = lbEVNODOREffktiv * BbEVNODOREffktiv + lbEVNODOREffktiv2 * BbEVNODOREffktiv2;
            double Ac0 = nHSCvorh * Akn;
            // The concrete strength under the heads rises with sqrt(Ac1/Ac0), capped at 3·fcd. Ac0
            // is the head bearing area Akn of all anchors.
            double _fcd = Math.Min(fcd * Math.Sqrt(Ac1 / Ac0), 3 * fcd); // 局部受压混凝土抗压强度
            double lb = ALc + x1 - CvBst - H_EVNODOR;
            double lbd = ALc + x1 - CvBst;
            // Resistance adds bond along lbd over every anchor's perimeter to head bearing:
            // n·π·thread·lbd·fbd + Ac0·_fcd.
            double Zrd = nHSCvorh * Math.PI * thread * lbd * fbd + Ac0 * _fcd;
            double Beta = Zed / Zrd;
            // A single layer is not checked here and is reported as 1. Two-layer corbels rely on
            // this Beta to add anchors in RequiredEVNODOR.
            if (nLayer == 1) Beta = 1;
            double Ue = x1 - CvBst;
            double tanTheta = Math.Tan(1.106538745764405);
            // Minimum length beyond the plate: H_EVNODOR plus d1/tanTheta for one layer. For two
            // layers, the larger of that less half the plate and the top cover over tanTheta.
            double _Uemin = nLayer == 1 ? H_EVNODOR + d1 / tanTheta : H_EVNODOR + Math.Max(d1 / tanTheta - ALc / 2, CvEVNODORKopf_o / tanTheta);
            double _AL = ALc;

            // 梁/板支座
            if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Slab)
            {
                double A = Position.Geometry.A[Linear.mm];
                double A_L2 = Position.Geometry.A_L2[Linear.mm];
                double Ved = Position.DesignLoad.Ved[Pointload.N];
                double lbBeam;
                if (Position.ConstructiveSpec.UseElastomerlager)
                {
                    _Uemin = nLayer == 1 ? H_EVNODOR + d1 / tanTheta : H_EVNODOR + Math.Max(d1 / tanTheta - _AL / 2, CvEVNODORKopf_o / tanTheta);
                    lb = A - CvBst - EVNODORAnchor.H_EVNODOR - A_L2;
                    lbBeam = A - CvBst - A_L2;
                    Ue = A - CvBst - ALc - A_L2;
                }
                else
                {
                    _AL = 2 * Ved / (fcd * Bc);
                    _Uemin = nLayer == 1 ? H_EVNODOR + d1 / tanTheta : H_EVNODOR + Math.Max(d1 / tanTheta - 2 * _AL / 3, CvEVNODORKopf_o / tanTheta);
                    lb = A - CvBst - EVNODORAnchor.H_EVNODOR;
                    lbBeam = A - CvBst;
                    Ue = A - CvBst - _AL;
                }
                // The plate length plus Uemin, at least 6.7·thread, is compared with lbBeam.
                Beta = Math.Max(_AL + _Uemin, 6.7 * thread) / lbBeam;
                double MinBcbeam = EVNODORAnchor.MinBcbeamDict[Concrete];
                double MinHcbeam = EVNODORAnchor.MinHcbeamDict[Concrete];
                // Below the anchor's minimum beam section, or with two layers, the tie force is
                // also checked as Ved·d/(0.9·d) + Ned, at least 0.5·Ved. Ved 200 kN and Ned 50 kN
                // give 222.2 + 50 = 272.2 kN. Beta is the larger of the two checks.
                if (MinBcbeam > Bc || MinHcbeam > Hc || nLayer > 1)
                {
                    Zed = Math.Max(Ved * (1.0 * results.VCALPAR.d) / (0.9 * results.VCALPAR.d) + Position.DesignLoad.Ned[Pointload.N], 0.5 * Ved);
                    lbd = Ue + _AL;
                    Zrd = nHSCvorh * Math.PI * thread * lbd * fbd + Ac0 * _fcd;
                    Beta = Math.Max(Zed / Zrd, Beta);
                }
            }

            // 输出
            if (results != null)
            {
                results.VHSCAC.nHSCvorh = nHSCvorh;
                results.VHSCAC.bc1 = BbEVNODOREffktiv;
                results.VHSCAC.dc1 = lbEVNODOREffktiv;
                results.VHSCAC.bc2 = BbEVNODOREffktiv2;
                results.VHSCAC.dc2 = lbEVNODOREffktiv2;
                results.VHSCAC.Ac1 = Ac1;
                results.VHSCAC.Ac0 = Ac0;
                results.VHSCAC._fcd = _fcd;
                results.VHSCAC.lb = lb;
                results.VHSCAC.Zed = Zed;
                results.VHSCAC.Zrd = Zrd;
                results.VHSCAC.Ue = Ue;
                results.VHSCAC.Uemin = _Uemin;
                results.VHSCAC.AL = _AL;
                results.VHSCAC.Beta = Beta;
            }
        }

        /// <summary>
        /// 柱内HSC锚固校核
        /// </summary>
        /// <param name="EVNODORAnchor"></param>
        /// <param name="results"></param>
        private void VerankerungEVNODORStuetze(IHSCAnchor EVNODORAnchor, IResults results)
        {
            // The comment set in RequiredEVNODOR marks a bent anchor that does not fit the column;
            // the check then fails outright with double.MaxValue.
            if ((CanUseHSCBG(EVNODORAnchor) || results.VCALPAR.IsColumnHeadConnection) && results.VHSCACOL.Comment == "invalid column size for HBS-05-SG")
            {
                results.VHSCACOL.Beta = double.MaxValue;
                return;
            }

            // Corbel height counted for column stirrups, less any part of the cover that L1col or
            // L2col cannot hold: Hc 400, CvBst 35 and L1col 20 give 385.
            double intCc = Position.Geometry.Hc[Linear.mm];
            if (Position.Geometry.L1col[Linear.mm] >= 0 && Position.Geometry.L1col[Linear.mm] < results.VCALPAR.CvBst)
                intCc = intCc - (results.VCALPAR.CvBst - Position.Geometry.L1col[Linear.mm]);
            if (Position.Geometry.L2col[Linear.mm] >= 0 && Position.Geometry.L2col[Linear.mm] < results.VCALPAR.CvBst)
                intCc = intCc - (results.VCALPAR.CvBst - Position.Geometry.L2col[Linear.mm]);

            // Compares the stirrups needed at SwShear with those present at Sw plus the horizontal
            // corbel stirrups. Those come from RequiredStirripsCorbel, which must therefore run
            // first. nSwvorh_col includes nSwefd_col in its max, so Beta is at most 1 for positive
            // counts.
            int nSwefd0 = (int)Math.Floor(intCc / Position.ConstructiveSpec.Sw[Linear.mm] + 1);
            int nSwefd_col = (int)Math.Ceiling(intCc / Position.ConstructiveSpec.SwShear[Linear.mm] + 1);
            int nSwerfH = results.VSC.nSwerfH;
            int nSwvorh_col = Math.Max(nSwefd0 + nSwerfH, nSwefd_col);

            // 输出
            if (results != null)
            {
                results.VHSCACOL.nSwefd_col = nSwefd_col;
                results.VHSCACOL.nSwvorh_col = nSwvorh_col;
                results.VHSCACOL.Beta = (double)nSwefd_col / nSwvorh_col;
            }
        }

        /// <summary>
        /// 抗剪承载力
        /// </summary>
        /// <param name="EVNODORAnchor"></param>
        /// <param name="results"></param>
        private void ShearLoadCapacity(IHSCAnchor EVNODORAnchor, IResults results)
        {
            // 本地变量
            double thread = EVNODORAnchor.Thread;
            double Bc = Position.Geometry.Bc[Linear.mm];
            double Hc = Position.Geometry.Hc[Linear.mm];
            double Ned = Position.DesignLoad.Ned[Pointload.N];
            double Ved = Position.DesignLoad.Ved[Pointload.N];
            double Pd = Position.DesignLoad.Pd[Lineload.N_mm];
            // Shear is reduced by the line load Pd over d: Ved 200000 N, Pd 50 N/mm and d 400 give
            // 180000 N.
            double VedRedeuced = Ved - Pd * results.VCALPAR.d;
            double Dsw = Position.ConstructiveSpec.Dsw[Linear.mm];
            double fcd = results.VCALPAR.fcd;
            double fck = results.VCALPAR.fck;
            double fyd = results.VCALPAR.fyd;
            double d = results.VCALPAR.d;
            double CvEVNODOR = results.VCALPAR.CvEVNODOR;
            double CvEVNODOR_o = results.VCALPAR.CvEVNODOR_o;
            double CvBst = results.VCALPAR.CvBst;
            double CvEVNODORKopf = results.VCALPAR.CvEVNODORKopf;
            double CvEVNODORKopf_o = results.VCALPAR.CvEVNODORKopf_o;
            double headL = results.VCALPAR.headL;
            double E_EVNODOR = EVNODORAnchor.E_EVNODOR;
            // 抗剪计算
            double rou1 = 0.15 / gammaC;
            // kappa = 1 + sqrt(200/d), at most 2, so d 400 gives 1.71. The anchor area stands for
            // the longitudinal steel, with its ratio capped at 0.02, and the normal stress is
            // capped at 0.2·fcd.
            double kappa = Math.Min(1 + Math.Sqrt(200 / results.VCALPAR.d), 2);
            double rouL = results.VHSCCS.nHSCvorh * Math.PI * thread * thread / 4;
            double rouLymCol = Math.Min(rouL / (Bc * Hc), 0.02);
            double sigmaCp = Math.Min(Ned / (Bc * Hc), 0.2 * fcd);
            double vMin1 = 0.0525 / gammaC * Math.Pow(kappa, 1.5) * Math.Pow(fck, 0.5);
            double vMin2 = 0.0375 / gammaC * Math.Pow(kappa, 1.5) * Math.Pow(fck, 0.5);
            // Vmin is vMin1 up to d 600, vMin2 beyond 800, and linear between, so d 700 gives
            // their mean.
            double Vmin = vMin1 * (800 - d) / 200 + vMin2 * (d - 600) / 200;
            if (results.VCALPAR.d <= 600) Vmin = vMin1;
            else if (results.VCALPAR.d > 800) Vmin = vMin2;
            double VRdc1 = (Vmin + 0.12 * sigmaCp) * Bc * d;
            double VRdc2 = (rou1 * kappa * Math.Pow(100 * rouLymCol * fck, 1.0 / 3) + 0.12 * sigmaCp) * Bc * results.VCALPAR.d;
            // The larger of the minimum and the steel-based resistance. Shear reinforcement is
            // designed only when Beta1 exceeds 1.
            double VRdc = Math.Max(VRdc1, VRdc2);
            double Beta1 = VedRedeuced / VRdc;

            double VRdcmin = VRdc1;
            double VEdred_Even = 0;
            int nSwerfV = 0;
            if (Beta1 > 1.0)
            {
                // The inner lever arm s is the larger of d − cover − 30 and d − 2·cover, at most
                // 0.9·d. cot θ is kept between 1 and 3, and the stirrups stand at 90°, so cot α is
                // about 0 and sin α is 1.
                double s = Math.Max(d - CvEVNODOR_o - 30, d - 2 * CvEVNODOR_o);
                s = Math.Min(s, 0.9 * d);
                double theta = 0.5;
                double VRdcc = theta * 0.48 * Math.Pow(fck, 1.0 / 3) * (1 + 1.2 * sigmaCp / fcd) * Bc * s;
                double cotTheta = (1.2 + 1.4 * sigmaCp / fcd) / (1 - VRdcc / Ved);
                cotTheta = Math.Min(cotTheta, 3);
                cotTheta = Math.Max(cotTheta, 1.0);
                double alpha = Math.PI / 2;
                double cotAlpha = 1 / Math.Tan(alpha);
                double sinAlpha = Math.Sin(alpha);
                double asw = Ved / (fyd * s * (cotTheta + cotAlpha) * sinAlpha);
                double nue2 = 1;
                if (fck >= 55) nue2 = 1.1 - fck / 500;
                double nue1 = 0.75 * nue2;
                double alphaCw = 1;
                double VRdmaxEC = alphaCw * nue1 * fcd * Bc * s * (cotTheta + cotAlpha) / (1 + cotTheta * cotTheta);
                double vRest = Math.Max(0.5, 0.7 - fck / 200);
                double VRdmaxDIBt = 0.5 * vRest * Bc * 0.9 * d * fck / gammaC;
                // VRdmax is the smaller of the two forms, and Beta1 becomes Ved over it instead of
                // over VRdc.
                double VRdmax = Math.Min(VRdmaxEC, VRdmaxDIBt);
                Beta1 = Ved / VRdmax;
                VEdred_Even = 0.7 * Ved / fyd;
                // Vertical stirrups carry 0.7·Ved. Each two-legged stirrup gives π/2·Dsw², 157 mm²
                // for Dsw 10, and they are spread over d.
                nSwerfV = (int)Math.Ceiling(VEdred_Even / (Math.PI / 2 * Dsw * Dsw));
                double SwVer = 0.0;
                if (nSwerfV > 1)
                    SwVer = d / (nSwerfV - 1);

                double LswVer_a = Bc - 2 * CvEVNODOR + 2 * Dsw;
                double LswVer_b = Hc - CvEVNODOR_o + Dsw - CvBst;
                double LswVer_b2 = Hc - CvEVNODORKopf_o - headL - (headL - thread) / 2 + Dsw - CvBst;
                string SVName12 = String.Format("1 Stck Vertikalbügel am EVNODOR-Ankerkopf 1. EVNODOR-Lage: dsw = {0}mm / l1={1}mm / l2={2}mm", Dsw, LswVer_a, LswVer_b);
                string SVName24 = String.Format("1 Stck Vertikalbügel am EVNODOR-Ankerkopf 2. EVNODOR-Lage: dsw = {0}mm / l1={1}mm / l2={2}mm", Dsw, LswVer_a, LswVer_b2);

                // 计算输出
                if (results != null)
                {
                    results.VSRC.RhoL = rouLymCol;
                    results.VSRC.Kappa = kappa;
                    results.VSRC.SigmaCp = sigmaCp;
                    results.VSRC.Vmin = Vmin;
                    results.VSRC.VRdc = VRdc;
                    results.VSRC.VRdcmin = VRdcmin;
                    results.VSRC.VEdred = VedRedeuced;
                    results.VSRC.VRdcc = VRdcc;
                    results.VSRC.CotTheta = cotTheta;
                    results.VSRC.asw = asw;
                    results.VSRC.nue1 = nue1;
                    results.VSRC.nue2 = nue2;
                    results.VSRC.VRdmaxEC = VRdmaxEC;
                    results.VSRC.VrdmaxDIBt = VRdmaxDIBt;
                    results.VSRC.v = vRest;
                    // VSRC.z holds s here, not 0.9·d.
                    results.VSRC.z = s;
                    results.VSRC.VRdmax = VRdmax;
                    results.VSRC.Beta = Beta1;
                    results.VSC.Dswv = Dsw;
                    results.VSC.nSwerfV = nSwerfV;
                    results.VSC.SwVer = SwVer;
                    results.VSC.LswVer_a = LswVer_a;
                    results.VSC.LswVer_b = LswVer_b;
                    results.VSC.LswVer_b2 = LswVer_b2;
                    results.VSC.SVName = SVName12;
                    results.VSC.SVName2 = SVName24;
                }
            }
            else
            {
                // Without shear reinforcement, only the resistance values and stirrup dimensions
                // are written, with no stirrup count.
                double LswVer_a = Bc - 2 * CvEVNODOR + 2 * Dsw;
                double LswVer_b = Hc - CvEVNODOR_o + Dsw - CvBst;
                double LswVer_b2 = Hc - CvEVNODORKopf_o - headL - (headL - thread) / 2 + Dsw - CvBst;
                string SVName12 = String.Format("1 Stck Vertikalbügel am EVNODOR-Ankerkopf 1. EVNODOR-Lage: dsw = {0}mm / l1={1}mm / l2={2}mm", Dsw, LswVer_a, LswVer_b);
                string SVName24 = String.Format("1 Stck Vertikalbügel am EVNODOR-Ankerkopf 2. EVNODOR-Lage: dsw = {0}mm / l1={1}mm / l2={2}mm", Dsw, LswVer_a, LswVer_b2);
                // 计算输出
                if (results != null)
                {
                    results.VSRC.RhoL = rouLymCol;
                    results.VSRC.Kappa = kappa;
                    results.VSRC.SigmaCp = sigmaCp;
                    results.VSRC.Vmin = Vmin;
                    results.VSRC.VRdc = VRdc;

                    results.VSRC.VRdcmin = VRdcmin;
                    results.VSRC.VEdred = VedRedeuced;
                    results.VSRC.Beta = Beta1;
                    results.VSC.Dswv = Dsw;
                    results.VSC.LswVer_a = LswVer_a;
                    results.VSC.LswVer_b = LswVer_b;
                    results.VSC.LswVer_b2 = LswVer_b2;
                    results.VSC.SVName = SVName12;
                    results.VSC.SVName2 = SVName24;
                }
            }
        }

        /// <summary>
        /// 牛腿所需箍筋
        /// </summary>
        /// <param name="EVNODORAnchor"></param>
        /// <param name="results"></param>
        private void RequiredStirripsCorbel(IHSCAnchor EVNODORAnchor, IResults results)
        {
            // 本地变量
            double Bcol = Position.Geometry.Bcol[Linear.mm];
            double Hcol = Position.Geometry.Hcol[Linear.mm];
            double Bc = Position.Geometry.Bc[Linear.mm];
            double Hc = Position.Geometry.Hc[Linear.mm];
            double Lc = Position.Geometry.Lc[Linear.mm];
            double Ac = Position.Geometry.Ac[Linear.mm];
            double Dsw = Position.ConstructiveSpec.Dsw[Linear.mm];
            double thread = EVNODORAnchor.Thread;
            double E_EVNODOR = EVNODORAnchor.E_EVNODOR;
            double Dswv = EVNODORAnchor.Dswv;
            double Dswcol = EVNODORAnchor.Dswcol;
            double fydValue = results.VCALPAR.fyd;
            double CvEVNODOR = results.VCALPAR.CvEVNODOR;
            double CvEVNODOR_o = results.VCALPAR.CvEVNODOR_o;
            double CvBst = results.VCALPAR.CvBst;
            double CvEVNODORKopf = results.VCALPAR.CvEVNODORKopf;
            double CvEVNODORKopf_o = results.VCALPAR.CvEVNODORKopf_o;
            double headL = results.VCALPAR.headL;
            // Only corbels of types other than M keep the gap E_EVNODOR in the second-layer
            // stirrup height.
            if ((Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel && Position.ConstructiveSpec.CorbelType == "M")
                || Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Corbel)
                E_EVNODOR = 0;
            double AsHSCerf = results.VHSCCS.AsHSCerf;
            double Beta1 = results.VSRC.Beta;
            // 计算过程
            double K1 = Ac / Hc;
            double K2 = Beta1;
            // Each direction uses the larger of the specified Dsw and the anchor's own stirrup
            // diameter.
            double DswnHorCH = Math.Max(Dsw, Dswcol);
            double DswnVerCH = Math.Max(Dsw, Dswv);
            int nSwerfH = 0;
            int nSwerfV = 0;
            int nSwerfV2 = 0;
            if (K1 <= 0.5)
            {
                nSwerfH = (int)Math.Ceiling(AsHSCerf / (Math.PI * DswnHorCH * DswnHorCH));
                nSwerfV = (int)Math.Ceiling(AsHSCerf / (Math.PI * DswnVerCH * DswnVerCH));
            }
            else
            {
                nSwerfV2 = (int)Math.Ceiling(1.4 * Position.DesignLoad.Fed[Pointload.N] / (fydValue * Math.PI * DswnVerCH * DswnVerCH));
            }

            // 竖向箍筋尺寸
            double LswVer_a = Bc - 2 * CvEVNODOR + 2 * DswnVerCH;
            double LswVer_b = Hc - CvEVNODOR_o + DswnVerCH - CvBst;
            double LswVer_b2 = Hc - CvEVNODORKopf_o - headL - E_EVNODOR - (headL - thread) / 2 + DswnVerCH - CvBst;
            // 水平箍筋尺寸
            double LswHor_a = LswVer_a + 2 * DswnHorCH;
            // The horizontal stirrup sits outside the vertical one; if that is wider than the
            // corbel between covers, it goes inside instead. When the corbel is as wide as the
            // column (within 0.1 mm) and no separate corbel stirrup is wanted, it spans the column
            // width.
            if (LswHor_a > Bc - CvBst * 2)
                LswHor_a = LswVer_a - 2 * DswnVerCH;
            if (Position.ConstructiveSpec.SeparateCorbelStirrup == false && Math.Abs(Bcol - Bc) < 0.1)
                LswHor_a = Bcol - 2 * CvBst;
            // Its length wraps column and corbel, and for a double corbel both corbels.
            double LswHor_b = Hcol + Lc - 2 * CvBst;
            if (Position.ConstructiveSpec.IsDoubleCorbel) LswHor_b = Hcol + 2 * Lc - 2 * CvBst;
            double LswHor_bc = Lc - DswnHorCH - CvBst;
            double LswHor_bcolStirrup = Hcol - 2 * CvBst;
            double Swhor = 0;
            // Horizontal spacing is taken over the stirrup height below the heads, less five
            // diameters. With two layers, the lower layer's height is used.
            if (nSwerfH > 1)
            {
                Swhor = (LswVer_b - headL - 5 * DswnVerCH) / Math.Abs(nSwerfH - 1);
                if (results.VHSCCS.nLayer == 2) Swhor = (LswVer_b2 - headL - 5 * DswnVerCH) / Math.Abs(nSwerfH - 1);
            }
            double SwVer1 = 0;
            double SwVer2 = 0;
            // Vertical stirrups are spread over Ac less the stirrup cover.
            if (nSwerfV > 1) SwVer1 = (Ac - CvBst) / (nSwerfV - 1);
            if (nSwerfV2 > 1) SwVer2 = (Ac - CvBst) / (nSwerfV2 - 1);
            double LswHor_bcol = Hcol - 2 * CvBst;
            double LswHor_acol = Bcol - 2 * CvBst;

            string Name = String.Format("{0} Stck Horizontalbügel B500-Ø{1} / l1={2}mm / l2={3}mm / s={4}mm", nSwerfH, DswnHorCH, LswHor_a, LswHor_b, Swhor.ToString("#"));
            string Name2 = String.Format("{0} Stck Horizontalbügel B500-Ø{1} / l1={2}mm / l2={3}mm / s={4}mm", nSwerfH, DswnHorCH, LswHor_a, LswHor_bc, Swhor.ToString("#"));
            string Name3 = String.Format("{0} Stck Horizontalbügel B500-Ø{1} / l1={2}mm / l2={3}mm / s={4}mm", nSwerfH, DswnHorCH, LswHor_acol, LswHor_bcolStirrup, Swhor.ToString("#"));
            string Name12 = String.Format("{0} Stck Vertikalbügel B500-Ø{1} / l1={2}mm / l2={3}mm / s={4}mm", nSwerfV2, DswnVerCH, LswVer_a, LswVer_b, SwVer2.ToString("#"));
            string Name24 = String.Format("1 Stck Vertikalbügel B500-Ø{1} / l1={2}mm / l2={3}mm / s={4}mm", nSwerfV2, DswnVerCH, LswVer_a, LswVer_b2, SwVer2.ToString("#"));
            // The vertical text and count use nSwerfV only when K1 ≤ 0.5 and K2 > 0.3, otherwise
            // nSwerfV2. nSwerfV2 is 0 whenever K1 ≤ 0.5, so K1 ≤ 0.5 with K2 ≤ 0.3 reports no
            // vertical stirrups.
            if (K1 <= 0.5 && K2 > 0.3)
            {
                Name12 = String.Format("{0} Stck Vertikalbügel B500-Ø{1} / l1={2}mm / l2={3}mm / s={4}mm", nSwerfV, DswnVerCH, LswVer_a, LswVer_b, SwVer1.ToString("#"));
                Name24 = String.Format("1 Stck Vertikalbügel B500-Ø{1} / l1={2}mm / l2={3}mm / s={4}mm", nSwerfV, DswnVerCH, LswVer_a, LswVer_b2, SwVer1.ToString("#"));
            }

            // 输出
            if (results != null)
            {
                results.VSC.K1 = K1;
                results.VSC.K2 = K2;
                results.VSC.Dswh = DswnHorCH;
                results.VSC.Dswv = DswnVerCH;
                results.VSC.nSwerfH = nSwerfH;
                results.VSC.nSwerfV = (K1 <= 0.5 && K2 > 0.3) ? nSwerfV : nSwerfV2;
                results.VSC.Swhor = Swhor;
                results.VSC.SwVer = (K1 <= 0.5 && K2 > 0.3) ? SwVer1 : SwVer2;

                results.VSC.LswHor_a = LswHor_a;
                results.VSC.LswHor_bc = LswHor_bc;
                results.VSC.LswHor_bcolc = LswHor_b;
                results.VSC.LswHor_acol = LswHor_acol;
                results.VSC.LswHor_bcol = LswHor_bcol;
                results.VSC.LswVer_a = LswVer_a;
                results.VSC.LswVer_b = LswVer_b;
                results.VSC.LswVer_b2 = LswVer_b2;
                results.VSC.SHName = Name;
                results.VSC.SHName2 = Name2;
                results.VSC.SHName3 = Name3;
                results.VSC.SVName = Name12;
                results.VSC.SVName2 = Name24;
                // This check is reported as met in every case.
                results.VSC.Beta = 1;
            }
        }

        /// <summary>
        /// 接缝抗剪校核
        /// </summary>
        /// <param name="EVNODORAnchor"></param>
        /// <param name="results"></param>
        private void SchubkraftübertragungFugen(IHSCAnchor EVNODORAnchor, IResults results)
        {
            // 本地变量
            double Bc = Position.Geometry.Bc[Linear.mm];
            double Hc = Position.Geometry.Hc[Linear.mm];
            double thread = EVNODORAnchor.Thread;
            double fctd = results.VCALPAR.fctd;
            double fcd = results.VCALPAR.fcd;
            double fyd = results.VCALPAR.fyd;
            double d = results.VCALPAR.d;
            double z = 0.9 * results.VCALPAR.d;
            double zeta = results.VHSCCS.z0;
            double AsHSCvorh = results.VHSCCS.AsHSCvorh;
            // The joint check runs only for corbel types other than M; CalculateCorbel also skips
            // it for M.
            if (Position.ConstructiveSpec.CorbelType != "M")
            {
                double intLc = Position.Geometry.Lc[Linear.mm];
                double intLsc = Position.Geometry.Lsc[Linear.mm];
                double Evnodor = Position.Geometry.Evnodor[Linear.mm];
                double gammaG = 1.35;
                // Self weight of the corbel: the volume Hc·Lc less half of Evnodor·Lsc, times Bc,
                // times 25 and 1.35, over 10⁹. It is added to Fed in N as Gd·1000.
                double Gd = (Hc * intLc - 0.5 * Evnodor * intLsc) * Bc * 25 * gammaG / 1000000000;
                double c = 0;
                double miu = 0;
                double ny = 0;
                // Joint coefficients by type; types not listed keep all three at 0, c is 0 for R,
                // G and S, and ny is 0 for S.
                switch (Position.ConstructiveSpec.CorbelType)
                {
                    case "K":
                        c = 0.5;
                        miu = 0.9;
                        ny = 0.7;
                        break;
                    case "T":
                        c = 0.4;
                        miu = 0.7;
                        ny = 0.5;
                        break;
                    case "R":
                        miu = 0.7;
                        ny = 0.5;
                        break;
                    case "G":
                        miu = 0.6;
                        ny = 0.2;
                        break;
                    case "S":
                        miu = 0.5;
                        break;
                }
                // Bj is the width less Rj on each side, Xc = 2·(d − z0), and roux is the provided
                // anchor area.
                double Bj = Bc - 2 * Position.Geometry.Rj[Linear.mm];
                double Xc = 2 * (d - zeta);
                double roux = AsHSCvorh;
                double Beta;
                if (Position.ConstructiveSpec.CorbelType == "T")
                {
                    // Type T counts the joint length Xc − Uj, at most 500, or Hc − Uj when Hed is
                    // 0 or negative. The resistance adds c·fctd over that area and 1.2·μ·As·fyd,
                    // capped at 0.5·ν·fcd·Bj·height.
                    double XjszMax = Math.Min(Xc - Position.Geometry.Uj[Linear.mm], 500);
                    if (Position.DesignLoad.Hed[Pointload.kN] <= 0)
                        XjszMax = Math.Min(Hc - Position.Geometry.Uj[Linear.mm], 500);

                    double HceffSZMax = Math.Min(Hc - Position.Geometry.Uj[Linear.mm], 500);
                    double VRdjMax = 0.5 * ny * fcd * Bj * HceffSZMax;
                    double VRdj = Math.Min(c * fctd * Bj * XjszMax + 1.2 * miu * roux * fyd, VRdjMax);
                    Beta = (Gd * 1000 + Position.DesignLoad.Fed[Pointload.N]) / VRdj;
                    if (results != null)
                    {
                        results.VSJ.Xjsz = XjszMax;
                        results.VSJ.HceffSZ = HceffSZMax;
                        results.VSJ.Vrdj = Math.Min(VRdj, VRdjMax);
                        results.VSJ.Vrdjmax = VRdjMax;
                        results.VSJ.Beta = Beta;
                    }
                }
                else if (Position.ConstructiveSpec.CorbelType == "K")
                {
                    // Type K uses the full height Hc in both terms.
                    double VRdjMax = 0.5 * ny * fcd * Bj * Hc;
                    double VRdj = Math.Min(c * fctd * Bj * Hc + 1.2 * miu * roux * fyd, VRdjMax);
                    Beta = (Gd * 1000 + Position.DesignLoad.Fed[Pointload.N]) / VRdj;
                    if (results != null)
                    {
                        results.VSJ.Vrdj = Math.Min(VRdj, VRdjMax);
                        results.VSJ.Vrdjmax = VRdjMax;
                        results.VSJ.Beta = Beta;
                    }
                }
                else
                {
                    // Other types work with stresses: Vedj = Fed/(z·Bj) against c·fctd +
                    // ρ·fyd·1.2·μ, where cos α is about 0, capped at 0.5·ν·fcd. A zero resistance
                    // gives Beta double.MaxValue.
                    double Vedj = Position.DesignLoad.Fed[Pointload.N] / (z * Bj);
                    double rouj = roux / (Bj * Hc);
                    double alpha = Math.PI / 2;
                    double VRdj = Math.Min(c * fctd + rouj * fyd * (1.2 * miu * Math.Sin(alpha) + Math.Cos(alpha)), 0.5 * ny * fcd);

                    if (VRdj != 0)
                        Beta = Vedj / VRdj;
                    else Beta = double.MaxValue;

                    // 输出
                    if (results != null)
                    {
                        results.VSJ.Vrdj = VRdj;
                        results.VSJ.Vedj = Vedj;
                        results.VSJ.Rho = rouj;
                        results.VSJ.Beta = Beta;
                    }
                }
                if (results != null)
                {
                    results.VSJ.c = c;
                    results.VSJ.miu = miu;
                    results.VSJ.ny = ny;
                    results.VSJ.Bj = Bj;
                    results.VSJ.Xc = Xc;
                    results.VSJ.Asj = roux;
                    results.VSJ.Gd = Gd;
                }
            }
        }

        /// <summary>
        /// 节点承载力校核
        /// </summary>
        /// <param name="EVNODORAnchor"></param>
        /// <param name="results"></param>
        private void Knotentragfähigkeit(IHSCAnchor EVNODORAnchor, IResults results)
        {
            // 本地变量
            double Bcol = Position.Geometry.Bcol[Linear.mm];
            double Hcol = Position.Geometry.Hcol[Linear.mm];
            double Bc = Position.Geometry.Bc[Linear.mm];
            double Hc = Position.Geometry.Hc[Linear.mm];
            double Ved = Position.DesignLoad.Ved[Pointload.N];
            double fck = results.VCALPAR.fck;
            double fyd = results.VCALPAR.fyd;
            // 历史数据
            int nEVNODOR = results.VHSCCS.nHSCvorh;
            double AsEVNODOR = nEVNODOR * Math.PI * EVNODORAnchor.Thread * EVNODORAnchor.Thread / 4;
            // Joint shear is the anchor capacity less Ved for other types, and the tie force Zed
            // from RequiredEVNODOR for corbels.
            double Zjh = AsEVNODOR * fyd - Ved;
            if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel)
                Zjh = results.VHSCCS.Zed;

            // 柱纵筋配筋率
            int ColReCount1 = Position.ConstructiveSpec.ColReCount1;
            double ColReDs = Position.ConstructiveSpec.ColReDs[Linear.mm];
            double AsAlleStb0 = ColReCount1 * Math.PI * ColReDs * ColReDs / 4;
            // Column steel ratio in percent, kept between 0.5 and 2. Hc/Hcol is kept between 1 and
            // 2, and the effective width is the mean of column and corbel widths, at most Bcol.
            double Rho = 100 * AsAlleStb0 / (Bcol * Hcol);
            Rho = Math.Min(Rho, 2.0);
            Rho = Math.Max(Rho, 0.5);
            double lfolc = Hc / Hcol;
            lfolc = Math.Min(lfolc, 2.0);
            lfolc = Math.Max(lfolc, 1.0);
            double beffj = (Bcol + Bc) / 2;
            beffj = Math.Min(beffj, Bcol);
            // 节点混凝土抗剪承载力
            double Vjcd = 1.55 * (1.2 - 0.3 * lfolc) * (1 + (Rho - 0.5) / 7.5) * beffj * Hcol * Math.Pow(fck / gammaC, 0.25);
            double Nedcol = Position.DesignLoad.Ned[Pointload.N];
            // Both reduction factors are capped at 1. GammaN2 falls as Hc/Hcol grows, to 1.9 −
            // 0.6·2 = 0.7 at Hc = 2·Hcol.
            double GammaN1 = 1.5 * (1 + 0.8 * Nedcol / (Bcol * Hcol * fck));
            GammaN1 = Math.Min(GammaN1, 1.0);
            double GammaN2 = 1.9 - 0.6 * Hc / Hcol;
            GammaN2 = Math.Min(GammaN2, 1.0);
            double Vjrdmax = GammaN1 * GammaN2 * 0.3 * (fck / gammaC) * beffj * Hcol;
            // The upper limit is also capped at twice Vjcd.
            Vjrdmax = Math.Min(Vjrdmax, 2 * Vjcd);
            // 节点区柱箍筋数量
            int nSwcolKS = (int)Math.Ceiling(1.0 + Hc / Position.ConstructiveSpec.SwShear[Linear.mm]);
            double Dsw = Position.ConstructiveSpec.Dsw[Linear.mm];
            double AsAlleStb1 = Dsw * Dsw * Math.PI / 4;
            double Asjmin = 2 * nSwcolKS * AsAlleStb1;
            // result
            double Vjrd = Vjcd + 0.475 * Asjmin * fyd;
            double Beta = Math.Max(Zjh / Vjrd, Zjh / Vjrdmax);
            // Reconfirm the condition
            if (Beta > 1.0)
            {
                int newNSwcolKS = (int)Math.Ceiling(1.0 + (Zjh - Vjcd) / (0.475 * fyd) / (2 * AsAlleStb1));

                Asjmin = 2 * newNSwcolKS * AsAlleStb1;
                Vjrd = Vjcd + 0.475 * Asjmin * fyd;
                Beta = Math.Max(Zjh / Vjrd, Zjh / Vjrdmax);

                nSwcolKS = newNSwcolKS;
            }

            // 输出
            if (results != null)
            {
                results.VSRN.Asjeff = Asjmin;
                results.VSRN.Beff = beffj;
                results.VSRN.GammaN1 = GammaN1;
                results.VSRN.GammaN2 = GammaN2;
                results.VSRN.Nedcol = Nedcol;
                results.VSRN.Rho = Rho;
                results.VSRN.Vjcd = Vjcd;
                results.VSRN.Vjh = Zjh;
                results.VSRN.Vjrd = Vjrd;
                results.VSRN.Vjrdmax = Vjrdmax;
                results.VSRN.nSwcolKS = nSwcolKS;
                results.VSRN.Beta = Beta;
            }
        }

        /// <summary>
        /// 裂缝控制
        /// </summary>
        /// <param name="EVNODORAnchor"></param>
        /// <param name="results"></param>
        private void RissbreiteNachweis(IHSCAnchor EVNODORAnchor, IResults results)
        {
            // Runs only with the Plus version and IsCW2Verify; otherwise the VCW values are left
            // as they were.
            if (!IsPlusVersionEnabled || !Position.IsCW2Verify) return;
            double thread = EVNODORAnchor.Thread;
            double AsHSCvorh = results.VHSCCS.nHSCvorh * Math.PI / 4 * thread * thread;
            double d = results.VCALPAR.d;
            double Bc = Position.Geometry.Bc[Linear.mm];
            double Hc = Position.Geometry.Hc[Linear.mm];
            double Ac = Position.Geometry.Ac[Linear.mm];
            double fcteff = results.VCALPAR.fctm;
            // Loads are divided by 1.42 for this check, and sigmaS is that reduced tie force over
            // the provided anchor area.
            double Fed = Position.DesignLoad.Fed[Pointload.N] / 1.42;
            double Hed = Position.DesignLoad.Hed[Pointload.N] / 1.42;
            double aH = results.VCALPAR.aH;
            double zeta = results.VHSCCS.z0;
            double Zedperm = results.VHSCCS.Zed / 1.42;
            double sigmaS = Zedperm / AsHSCvorh;

            double Wk = 0.3;
            // The allowed crack width is 0.4 mm for X0XC1 and XC2, and 0.3 mm otherwise.
            if (Position.ConstructiveSpec.Expositionsklasse == EExposureClass.XC2 || Position.ConstructiveSpec.Expositionsklasse == EExposureClass.X0XC1)
                Wk = 0.4; // wmax = 0.4 mm
            double Dslim = 5.0;
            double maxSlim = 40.0;
            double minStress = 5.0;
            double maxStressRow = 450.0;
            double minStressRow = 160.0;
            // Picks the stress band holding sigmaS; maxSlim belongs to the band's lower stress and
            // minStress to its upper one, each for the chosen crack width.
            if (sigmaS > 160 && sigmaS <= 200)
            {
                minStressRow = 160; maxStressRow = 200;
                if (Wk == 0.3)
                {
                    maxSlim = 32; minStress = 25;
                }
                else
                {
                    maxSlim = 40; minStress = 32;
                }
            }
            else if (sigmaS > 200 && sigmaS <= 240)
            {
                minStressRow = 200; maxStressRow = 240;
                if (Wk == 0.3)
                {
                    maxSlim = 25; minStress = 16;
                }
                else
                {
                    maxSlim = 32; minStress = 20;
                }
            }
            else if (sigmaS > 240 && sigmaS <= 280)
            {
                minStressRow = 240; maxStressRow = 280;
                if (Wk == 0.3)
                {
                    maxSlim = 16; minStress = 12;
                }
                else
                {
                    maxSlim = 20; minStress = 16;
                }
            }
            else if (sigmaS > 280 && sigmaS <= 320)
            {
                minStressRow = 280; maxStressRow = 320;
                if (Wk == 0.3)
                {
                    maxSlim = 12; minStress = 10;
                }
                else
                {
                    maxSlim = 16; minStress = 12;
                }
            }
            else if (sigmaS > 320 && sigmaS <= 360)
            {
                minStressRow = 320; maxStressRow = 360;
                if (Wk == 0.3)
                {
                    maxSlim = 10; minStress = 8;
                }
                else
                {
                    maxSlim = 12; minStress = 10;
                }
            }
            else if (sigmaS > 360 && sigmaS <= 400)
            {
                minStressRow = 360; maxStressRow = 400;
                if (Wk == 0.3)
                {
                    maxSlim = 8; minStress = 6;
                }
                else
                {
                    maxSlim = 10; minStress = 8;
                }
            }
            else if (sigmaS > 400 && sigmaS <= 450)
            {
                minStressRow = 400; maxStressRow = 450;
                if (Wk == 0.3)
                {
                    maxSlim = 6; minStress = 5;
                }
                else
                {
                    maxSlim = 8; minStress = 6;
                }
            }

            // Up to 160, the limit is 32 at 0.3 mm or 40 at 0.4 mm. Otherwise it is interpolated
            // in the band: sigmaS 220 at 0.3 mm gives 16 + (25 − 16)/40·(240 − 220) = 20.5.
            // Stresses above 450, or not above 0, use the defaults 5, 40, 160 and 450.
            if (sigmaS > 0 && sigmaS <= 160)
                Dslim = Wk == 0.3 ? 32 : 40;
            else
                Dslim = minStress + (maxSlim - minStress) / (maxStressRow - minStressRow) * (maxStressRow - sigmaS);

            // The limit is adjusted once for the tension zone and once for the concrete strength,
            // and the smaller is kept. Beta compares the thread with it.
            double DAlim = Dslim * sigmaS * AsHSCvorh / (4 * (Hc - d) * Bc * 2.9);
            DAlim = Math.Min(Dslim * fcteff / 2.9, DAlim);
            double Beta = thread / DAlim;

            // 输出
            if (results.VCW != null)
            {
                results.VCW.Wk = Wk;
                results.VCW.AsHSCvorh = AsHSCvorh;
                results.VCW.DAlim = DAlim;
                results.VCW.Dslim = Dslim;
                results.VCW.fcteff = fcteff;
                results.VCW.Fedperm = Fed;
                results.VCW.Hedperm = Hed;
                results.VCW.SigmaS = sigmaS;
                results.VCW.Zedperm = Zedperm;
                results.VCW.Beta = Beta;
            }
        }

        /// <summary>
        /// 牛腿计算
        /// </summary>
        /// <param name="EVNODORAnchor"></param>
        /// <param name="nLayer"></param>
        /// <param name="EVNODORHead"></param>
        /// <param name="results"></param>
        /// <param name="nEVNODOR2Verify"></param>
        private void CalculateCorbel(IHSCAnchor EVNODORAnchor, int nLayer, string EVNODORHead = "V", IResults results = null,int nEVNODOR2Verify = 0)
        {
            System.Diagnostics.Stopwatch timer = System.Diagnostics.Stopwatch.StartNew();
            // The checks keep an order their reads depend on. Model parameters come first, and the
            // corbel shear check precedes RequiredEVNODOR, which reads VRdmax. Width comes before
            // height, which only raises VCD.Beta, and before anchorage, which reads the layer
            // split. Stirrups come before the column check that reads nSwerfH. A null results
            // writes into Position.Results directly.
            if (results == null) results = Position.Results;

            // 全局模型参数
            CalculateModelParameter(EVNODORAnchor, nLayer, EVNODORHead, results);

            // 计算参数标记
            results.VCALPAR.ApplicationTyp = EApplicationTyp.Corbel;

            // 混凝土抗压承载力
            ConcreteCcompressionFailure(EVNODORAnchor, results);

            // 牛腿抗剪承载力
            QuerkrafttragfähigkeitKonsole(EVNODORAnchor, results);

            // 所需HSC
            RequiredEVNODOR(EVNODORAnchor, nLayer, EVNODORHead, results, nEVNODOR2Verify);

            // 牛腿宽度校核
            VerifyKonsolbreite(EVNODORAnchor, nLayer, results);

            // 牛腿高度校核
            VerifyKonsolHoehe(EVNODORAnchor, nLayer, results);

            // 牛腿内HSC锚固
            VerankerungEVNODORKonsole(EVNODORAnchor, nLayer, results);

            // 所需箍筋
            RequiredStirripsCorbel(EVNODORAnchor, results);

            // 柱内HSC锚固
            VerankerungEVNODORStuetze(EVNODORAnchor, results);

            // 接缝抗剪验算
            if (Position.ConstructiveSpec.CorbelType != "M")
                SchubkraftübertragungFugen(EVNODORAnchor, results);

            // 节点抗剪验算
            Knotentragfähigkeit(EVNODORAnchor, results);

            // 裂缝控制
            RissbreiteNachweis(EVNODORAnchor, results);

            // 柱头连接时计算U型筋
            if (results.VCALPAR.IsColumnHeadConnection)
                CalculateUStirrup(results);

            // 选择HSC
            results.VHSCAnchor = EVNODORAnchor;
            double thread = EVNODORAnchor.Thread;
            // Publishes this run as Position.Results when thread, layers and head equal the
            // specification, comparing the thread with == on doubles. In the candidate search,
            // this can happen before Calculate makes its own choice.
            if (thread == Position.ConstructiveSpec.DAnker[Linear.mm] && nLayer == Position.ConstructiveSpec.EVNODORLayer && EVNODORHead == Position.ConstructiveSpec.Head)
                Position.Results = results;


            timer.Stop();
            var time = timer.Elapsed.TotalMilliseconds;

        }

        /// <summary>
        /// 框架角节点计算
        /// </summary>
        /// <param name="EVNODORAnchor"></param>
        /// <param name="nLayer"></param>
        /// <param name="EVNODORHead"></param>
        /// <param name="results"></param>
        private void CalculateFrameCorner(IHSCAnchor EVNODORAnchor, int nLayer, string EVNODORHead = "V", IResults results = null)
        {
            // Frame corners use the fixed count EVNODORProvNum and type EVNODOR-H and run only the
            // width and node checks, with stirrups set at 100 mm.
            if (results == null) results = Position.Results;
            double intHc = Position.Geometry.Hc[Linear.mm];

            // 全局模型参数
            CalculateModelParameter(EVNODORAnchor, nLayer, EVNODORHead, results);

            // 计算参数标记
            results.VCALPAR.ApplicationTyp = EApplicationTyp.FrameCorner;

            results.VHSCCS.nLayer = nLayer;
            results.VHSCCS.DA = Position.ConstructiveSpec.DAnker[Linear.mm];
            results.VHSCCS.EVNODORHead = EVNODORHead;
            results.VHSCCS.EVNODORType = "EVNODOR-H";
            results.VHSCCS.nHSCvorh = Position.ConstructiveSpec.EVNODORProvNum;
            // The Max/Min pair gives Hc + 50 in every case, so Hc 300 gives Hcol + 350 − CvBst.
            results.VHSCCS.L_EVNODOR = Position.Geometry.Hcol[Linear.mm] +
                                    Math.Max(Math.Min(400 , intHc + 50), intHc + 50) - results.VCALPAR.CvBst;

            // 宽度校核
            VerifyKonsolbreite(EVNODORAnchor, nLayer, results);

            // 竖向箍筋
            double BwVER = Position.Geometry.Bc[Linear.mm] - 2 * results.VCALPAR.CvEVNODOR + 2 * Position.ConstructiveSpec.Dsw[Linear.mm];
            double hwVER = Position.Geometry.Hc[Linear.mm] - results.VCALPAR.CvEVNODORKopf_o
                                - (results.VCALPAR.headL - EVNODORAnchor.Thread) / 2 + Position.ConstructiveSpec.Dsw[Linear.mm]
                                - results.VCALPAR.CvBst;

            double hwVER2 = Position.Geometry.Hc[Linear.mm] - results.VCALPAR.CvEVNODORKopf_o - results.VCALPAR.headL - EVNODORAnchor.E_EVNODOR
                                - (results.VCALPAR.headL - EVNODORAnchor.Thread) / 2 + Position.ConstructiveSpec.Dsw[Linear.mm]
                                - results.VCALPAR.CvBst;
            results.VSC.Dswv = Position.ConstructiveSpec.Dsw[Linear.mm];
            results.VSC.LswVer_a = BwVER;
            results.VSC.LswVer_b = hwVER;
            results.VSC.LswVer_b2 = hwVER2;
            results.VSC.SwVer = 100;
            // The stirrup count is Hc/100 + 1 truncated, so Hc 450 gives 5.
            results.VSC.nSwerfV = (int)(intHc / 100 + 1);

            // 水平箍筋
            results.VSC.Dswh = Position.ConstructiveSpec.Dsw[Linear.mm];
            results.VSC.LswHor_a = BwVER;
            results.VSC.LswHor_bc = hwVER;
            results.VSC.LswHor_bcolc = hwVER2;
            results.VSC.LswHor_bcol = hwVER2;
            results.VSC.Swhor = 100;
            results.VSC.nSwerfH = (int)(intHc / 100 + 1);

            // 节点抗剪验算
            Knotentragfähigkeit(EVNODORAnchor, results);

            // 选择HSC
            double thread = EVNODORAnchor.Thread;
            if (thread == Position.ConstructiveSpec.DAnker[Linear.mm] && nLayer == Position.ConstructiveSpec.EVNODORLayer && EVNODORHead == Position.ConstructiveSpec.Head)
                Position.Results = results;
        }

        /// <summary>
        /// 梁/板支座计算
        /// </summary>
        /// <param name="EVNODORAnchor"></param>
        /// <param name="nLayer"></param>
        /// <param name="EVNODORHead"></param>
        /// <param name="results"></param>
        private void CalculateBeamSlapSupport(IHSCAnchor EVNODORAnchor, int nLayer, string EVNODORHead = "V", IResults results = null)
        {
            // Beams and slabs are both marked as Beam in VCALPAR and use the fixed count. Width,
            // anchorage and shear run in that order; the bearing check runs only with an elastomer
            // bearing.
            if (results == null) results = Position.Results;
            double Hc = Position.Geometry.Hc[Linear.mm];
            double Bc = Position.Geometry.Bc[Linear.mm];
            double BL = Position.Geometry.B_L[Linear.mm];
            double A = Position.Geometry.A[Linear.mm];
            // 全局模型参数
            CalculateModelParameter(EVNODORAnchor, nLayer, EVNODORHead, results);

            // 计算参数标记
            results.VCALPAR.ApplicationTyp = EApplicationTyp.Beam;

            // CvBst is read from Position.Results, the same object as results when Calculate
            // passes Position.Results in.
            double CvBst = Position.Results.VCALPAR.CvBst;

            results.VHSCCS.nLayer = nLayer;
            results.VHSCCS.DA = Position.ConstructiveSpec.DAnker[Linear.mm];
            results.VHSCCS.EVNODORHead = EVNODORHead;
            results.VHSCCS.EVNODORType = "EVNODOR-H";
            results.VHSCCS.nHSCvorh = Position.ConstructiveSpec.EVNODORProvNum;
            // The length is A + Hc + 50 − CvBst, since the Max/Min pair always yields Hc + 50.
            results.VHSCCS.L_EVNODOR = Math.Max(Math.Min(400, Hc + 50), Hc + 50) + A - CvBst;
            results.VHSCCS.BL_vorh = BL;
            results.VHSCCS.BL_min = Bc - 2 * results.VCALPAR.CvEVNODOR - results.VCALPAR.d1;

            // 宽度校核
            VerifyKonsolbreite(EVNODORAnchor, nLayer, results);

            // HSC锚固
            VerankerungEVNODORKonsole(EVNODORAnchor, nLayer, results);

            ShearLoadCapacity(EVNODORAnchor, results);
            if (Position.ConstructiveSpec.UseElastomerlager)
                ConcreteCcompressionFailure(EVNODORAnchor, results);

            // 选择HSC
            double thread = EVNODORAnchor.Thread;
            if (thread == Position.ConstructiveSpec.DAnker[Linear.mm] && nLayer == Position.ConstructiveSpec.EVNODORLayer && EVNODORHead == Position.ConstructiveSpec.Head)
                Position.Results = results;
        }

        /// <summary>
        /// 柱头连接时柱纵筋无法搭接，改用短U型筋
        /// </summary>
        /// <param name="results"></param>
        public void CalculateUStirrup(IResults results)
        {
            double intBcol = Position.Geometry.Bcol[Linear.mm];
            double intHcol = Position.Geometry.Hcol[Linear.mm];
            double intBc = Position.Geometry.Bc[Linear.mm];
            double L1col = Position.Geometry.L1col[Linear.mm];
            double cnom = Position.ConstructiveSpec.Cnom[Linear.mm];
            double Dsw = Position.ConstructiveSpec.Dsw[Linear.mm];
            double ColReDs = Position.ConstructiveSpec.ColReDs[Linear.mm];
            double Hc = Position.Geometry.Hc[Linear.mm];

            double lSwOfCH = (Dsw < 20) ? (4 * Dsw) : (7 * Dsw);
            // Position of the column bar inside the stirrup bend, measured from the column face.
            double CvHSClSwOfCHHalf = cnom + Dsw + lSwOfCH / 2 - (lSwOfCH / 2 - ColReDs / 2) * Math.Sin(Math.PI / 4);

            double DAnchor = results.VHSCCS.DA;
            double dsLCol = results.VCALPAR.minDsLCol;
            double lbrqd = results.VCALPAR.lbrqdColL;

            double xLegLeft = (intBcol - intBc) / 2 + results.VCALPAR.CvEVNODOR + DAnchor / 2;
            double xLegRight = intBcol - (intBcol - intBc) / 2 - results.VCALPAR.CvEVNODOR - DAnchor / 2;
            // If the anchor lies more than 6·ColReDs further in than that bar, the U legs follow
            // the anchors, offset by half a column bar. Otherwise they sit at the bar position on
            // both faces.
            if (xLegLeft - CvHSClSwOfCHHalf > 6 * ColReDs)
            {
                xLegLeft = (intBcol - intBc) / 2 + results.VCALPAR.CvEVNODOR - ColReDs / 2;
                xLegRight = intBcol - (intBcol - intBc) / 2 - results.VCALPAR.CvEVNODOR + ColReDs / 2;
            }
            else
            {
                xLegLeft = CvHSClSwOfCHHalf;
                xLegRight = intBcol - CvHSClSwOfCHHalf;
            }

            // The width spans both legs plus one bar. The height is L1col less cnom, plus Hc, plus
            // the rounded lbrqdColL.
            double stirrupWidth = xLegRight - xLegLeft + dsLCol;
            double stirrupHeight = L1col - cnom + Hc + Math.Round(lbrqd);
            results.VUSD.StirrupU1_Count = 2;
            results.VUSD.StirrupU1_Ds = dsLCol;
            results.VUSD.StirrupU1_B = stirrupWidth;
            results.VUSD.StirrupU1_H = stirrupHeight;
            results.VUSD.StirrupU1_S = intHcol - CvHSClSwOfCHHalf - ColReDs * 0.5 - dsLCol * 0.5;

            // 中间U型箍筋
            double stirrupDistance = intHcol - CvHSClSwOfCHHalf * 2 - ColReDs * 2 - dsLCol;
            int detailCount = (int)Math.Ceiling(stirrupDistance / 100);
            double stirrupGap = stirrupDistance / (detailCount + 1);
            results.VUSD.StirrupU2_Count = detailCount;
            results.VUSD.StirrupU2_Ds = Dsw;
            results.VUSD.StirrupU2_B = stirrupWidth;
            results.VUSD.StirrupU2_H = stirrupHeight;
            results.VUSD.StirrupU2_S = stirrupGap;
        }
    }
}

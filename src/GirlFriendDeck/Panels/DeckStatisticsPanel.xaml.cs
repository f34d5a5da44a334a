/*
 * Summarises the combined cards of two card selections as animated pie charts and labels: card
 * counts per attribute, power per attribute, card counts per grade, and the five most common
 * clubs. SetData is the only entry point. It computes each share from the merged rows and passes
 * it to a MoveAnimation bound to the slice property of a named Pie control. The animation objects
 * live in fields, are built on the first call that needs them and are reused on later calls, so
 * repeated SetData calls drive the same controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using GirlFriendDeck.Controls;
using GirlFriendDeck.DataSets;

namespace GirlFriendDeck.Panels
{
  public partial class DeckStatisticsPanel : UserControl
  {
    /// <summary>
    /// One animation per pie slice, null until the first SetData with cards builds it.
    /// </summary>
    MoveAnimation<double> mvAttrSweet, mvAttrCool, mvAttrPop;
    MoveAnimation<double> mvAttrPowerSweet, mvAttrPowerCool, mvAttrPowerPop;
    MoveAnimation<double> mvGrade1, mvGrade2, mvGrade3, mvGradeEtc;
    /// <summary>
    /// Club slice animations, where index i drives PieClub(i+1); the list grows one entry at a time
    /// as the loop first reaches each index.
    /// </summary>
    List<MoveAnimation<double>> mvClubs = new List<MoveAnimation<double>>();

    /// <summary>
    /// Duration handed to the Time property of every animation.
    /// </summary>
    const int AnimationTime = 1200;

    public DeckStatisticsPanel()
    {
      InitializeComponent();
    }

    public void Close() {
    }

    public void SetData(DsSelectCard main, DsSelectCard sub)
    {
      // Union merges both card sequences and drops duplicates under default equality.
      var cards = main.Card.Union(sub.Card);

      // With no cards nothing is touched, so the charts keep whatever the previous call showed.
      if (cards.Count() > 0)
      {
        int iSweet = cards.Where(r => r.属性 == "Sweet").Count();
        int iCool = cards.Where(r => r.属性 == "Cool").Count();
        int iPop = cards.Where(r => r.属性 == "Pop").Count();

        // The denominator counts only these three attributes; e.g. 3 Sweet and 1 Cool give shares
        // 0.75, 0.25 and 0.
        int total = iSweet + iCool + iPop;

        LblAttrSweet.Content = iSweet;

        if (mvAttrSweet == null) {
          mvAttrSweet = new MoveAnimation<double>(PieAttrSweet, Pie.SliceProperty);
          mvAttrSweet.Time = AnimationTime;
        }
        mvAttrSweet.Move(0, (double)iSweet / (double)total);

        if (mvAttrCool == null) {
          mvAttrCool = new MoveAnimation<double>(PieAttrCool, Pie.SliceProperty);
          mvAttrCool.Time = AnimationTime;
        }
        mvAttrCool.Move(0, (double)iCool / (double)total);
        LblAttrCool.Content = iCool;

        if (mvAttrPop == null)
        {
          mvAttrPop = new MoveAnimation<double>(PieAttrPop, Pie.SliceProperty);
          mvAttrPop.Time = AnimationTime;
        }
        mvAttrPop.Move(0, (double)iPop / (double)total);
        LblAttrPop.Content = iPop;

        {
          // パワーの属性別の円グラフ
          double dSweet = cards.Where(r => r.属性 == "Sweet").Sum(r => r.発揮値);
          double dCool = cards.Where(r => r.属性 == "Cool").Sum(r => r.発揮値);
          double dPop = cards.Where(r => r.属性 == "Pop").Sum(r => r.発揮値);
          // Unlike the count pie, the power total sums every card, whatever its attribute.
          double pTotal = cards.Sum(r => r.発揮値);

          if (mvAttrPowerSweet == null)
          {
            mvAttrPowerSweet = new MoveAnimation<double>(PieAttrPowerSweet, Pie.SliceProperty);
            mvAttrPowerSweet.Time = AnimationTime;
          }
          mvAttrPowerSweet.Move(0, dSweet / pTotal);

          if (mvAttrPowerCool == null)
          {
            mvAttrPowerCool = new MoveAnimation<double>(PieAttrPowerCool, Pie.SliceProperty);
            mvAttrPowerCool.Time = AnimationTime;
          }
          mvAttrPowerCool.Move(0, dCool / pTotal);

          if (mvAttrPowerPop == null)
          {
            mvAttrPowerPop = new MoveAnimation<double>(PieAttrPowerPop, Pie.SliceProperty);
            mvAttrPowerPop.Time = AnimationTime;
          }
          mvAttrPowerPop.Move(0, dPop / pTotal);
        }

        // 学年の円グラフ
        int iGrade1 = cards.Where(r => r.学年 == "1年").Count();
        int iGrade2 = cards.Where(r => r.学年 == "2年").Count();
        int iGrade3 = cards.Where(r => r.学年 == "3年").Count();
        int iGradeEtc = cards.Where(r => r.学年 == "-").Count();

        // Only the four listed grade values enter the total, so cards with other grades are left
        // out of every slice.
        int total2 = iGrade1 + iGrade2 + iGrade3 + iGradeEtc;

        if (mvGrade1 == null)
        {
          mvGrade1 = new MoveAnimation<double>(PieGrade1, Pie.SliceProperty);
          mvGrade1.Time = AnimationTime;
        }
        mvGrade1.Move(0, (double)iGrade1 / (double)total2);

        LblGrade1.Content = iGrade1;

        if (mvGrade2 == null)
        {
          mvGrade2 = new MoveAnimation<double>(PieGrade2, Pie.SliceProperty);
          mvGrade2.Time = AnimationTime;
        }
        mvGrade2.Move(0, (double)iGrade2 / (double)total2);
        LblGrade2.Content = iGrade2;

        if (mvGrade3 == null)
        {
          mvGrade3 = new MoveAnimation<double>(PieGrade3, Pie.SliceProperty);
          mvGrade3.Time = AnimationTime;
        }
        mvGrade3.Move(0, (double)iGrade3 / (double)total2);
        LblGrade3.Content = iGrade3;

        if (mvGradeEtc == null)
        {
          mvGradeEtc = new MoveAnimation<double>(PieGradeEtc, Pie.SliceProperty);
          mvGradeEtc.Time = AnimationTime;
        }
        mvGradeEtc.Move(0, (double)iGradeEtc / (double)total2);
        LblGradeEtc.Content = iGradeEtc;

        // 部活の円グラフ
        var lstClub = cards.GroupBy(r => r.部活).OrderByDescending(g => g.Count()).ToDictionary(g => g.Key, g => g.Count());
        // Club shares divide by all cards, so with more than five clubs the visible slices do not
        // fill the pie; e.g. 10 cards split 4, 3, 2, 1 give 0.4, 0.3, 0.2 and 0.1, and slot five
        // is hidden.
        int clubTotal = cards.Count();

        for (int i = 0; i < 5; i++)
        {
          // Each of the five slots is looked up by numbered name, so slot i+1 shows the i-th most
          // common club.
          var lblTitle = FindName("LblClubTitle" + (i + 1)) as Label;
          var lblCount = FindName("LblClub" + (i + 1)) as Label;
          var ctlPie = FindName("PieClub" + (i + 1)) as Pie;

          if (i < lstClub.Count)
          {
            var clubName = lstClub.Keys.ElementAt(i);
            lblTitle.Content = clubName;
            lblCount.Content = lstClub[clubName];

            MoveAnimation<double> mvClubPie;

            if (mvClubs.Count <= i) {
              // 部活に対応するアニメーションインスタンスを作っていない場合は作る
              mvClubPie = new MoveAnimation<double>(ctlPie, Pie.SliceProperty);
              mvClubPie.Time = AnimationTime;
              mvClubs.Add(mvClubPie);
            }
            else {
              // 既に存在していればそれを使う
              mvClubPie = mvClubs[i];
            }

            mvClubPie.Move(0, (double)lstClub[clubName] / (double)clubTotal);

            lblTitle.Visibility = System.Windows.Visibility.Visible;
            lblCount.Visibility = System.Windows.Visibility.Visible;
            ctlPie.Visibility = System.Windows.Visibility.Visible;
          }
          else
          {
            // Slots beyond the number of clubs are hidden rather than collapsed, keeping their
            // layout space.
            lblTitle.Visibility = System.Windows.Visibility.Hidden;
            lblCount.Visibility = System.Windows.Visibility.Hidden;
            ctlPie.Visibility = System.Windows.Visibility.Hidden;
          }
        }
      }
    }
  }
}

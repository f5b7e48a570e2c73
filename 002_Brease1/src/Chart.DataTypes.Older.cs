/*
 * Nested data holders for the chart: cross-sections with ground points and hydraulic results,
 * ground layers, annotations, freehand and polygon point lists, and display settings for
 * substructure parts. DrawHydraulicSections paints the active cross-section's hydraulic sections
 * as filled polygons, each with a water-surface symbol, and adds stacked result labels when there
 * are several sections. ManningKeyDown reads a typed Manning n on Enter and writes it to the last
 * NList entry. AddNValues snaps the mouse station to a nearby ground point, keeping Flag and
 * SnapData as state shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace Brease1
{
  public sealed partial class Chart : Form
  {
    public class ColorsList : List<Color>
    {
    }

    public class InterSectionsList : List<InterSection>
    {
    }

    public class InterSection
    {
      public Color Color;
      public string Name;
      public bool Visible = true;
      public int Thickness = 2;
      public DashStyle LineStyle = DashStyle.Solid;
      public string ShapeStyle = "Rectangle";
      public string MarkerSize = "Dynamic";
      /// <summary>
      /// Alpha value from 0 to 255; the default of 255 is fully opaque.
      /// </summary>
      public int Opacity = 255;
      public List<InterSectionData> Data = new List<InterSectionData>();
      public HydraulicList HList = new HydraulicList();
      public Hydraulics Hydraulic = new Hydraulics();
    }

    public class InterSectionData
    {
      public double Station { get; set; }
      public double Elevation { get; set; }
    }

    public class EarthList : List<EarthSection>
    {
    }

    public class EarthSection
    {
      public bool Visible = true;
      /// <summary>
      /// Alpha 100 of 255, so whatever is drawn underneath stays partly visible.
      /// </summary>
      public Color Roughness = Color.FromArgb(100, Color.Sienna);
      public List<EarthData> EData = new List<EarthData>();
    }

    public class EarthData
    {
      public double Station;
      public double Elevation;
    }

    public class Annotation
    {
      public double X { get; set; }
      public double Y { get; set; }
      public Graphics Graphics{ get; private set; }
      public double XScale { get; set; }
      public string Name { get; set; }
      public float Angle { get; set; }
      public string Type { get; set; }
      public double BegSta { get; set; }
      public double BegElev { get; set; }
      public double EndSta { get; set; }
      public double EndElev { get; set; }
      public double Size { get; set; }
      public string Attribute { get; set; }
      public int ActiveNode { get; set; }
      public Rectangle NodeRectangle { get; set; }

      public bool Visible { get; set; } = true;

      /// <summary>
      /// Sets both ends to the same rounded anchor point, so EndSta equals BegSta and EndElev
      /// equals BegElev.
      /// </summary>
      public void UpdateGraphics(Graphics g)
      {
        var drawFont = new Font(DefaultFont.FontFamily, (float)Size);

        if (Type == "Bridge Label")
        {
          // Centres a Bridge Label on X: the text width in pixels is truncated to an int, divided
          // by XScale and halved. A width of 80 and an XScale of 4 shift it 10 units left, so an X
          // of 100.004 becomes 90.0, and X is overwritten.
          X = BegSta = Math.Round(X, 2) - (int)g.MeasureString(Name, drawFont).Width / XScale / 2;
        }
        else
        {
          BegSta = Math.Round(X, 2);
        }
        drawFont.Dispose();
        BegElev = Math.Round(Y, 2);
        EndSta = BegSta;
        EndElev = BegElev;
      }
    }

    public class Pencil
    {
      public List<double> Stations { get; set; }
      public List<double> Elevations { get; set; }
      public Rectangle NodeRectangle { get; set; }
      public int Thickness { get; set; }
      public Color Color { get; set; }

      public Pencil()
      {
        Stations = new List<double>();
        Elevations = new List<double>();
        Thickness = 3;
      }
    }

    public class Polyg
    {
      public List<double> Stations { get; set; }
      public List<double> Elevations { get; set; }
      public Rectangle NodeRectangle { get; set; }
      public int Thickness { get; set; }
      public Color Color { get; set; }

      public Polyg()
      {
        Stations = new List<double>();
        Elevations = new List<double>();
        Thickness = 3;
      }
    }

    public class ChartColumn : ChartSubItems { }
    public class ChartFooting : ChartSubItems { }
    public class ChartTremieSeal : ChartSubItems { }
    public class ChartPile : ChartSubItems { }

    public class ChartColumnList : List<ChartColumn> { }
    public class ChartFootingList : List<ChartFooting> { }
    public class ChartTremieSealList : List<ChartTremieSeal> { }
    public class ChartPileList : List<ChartPile> { }

    public class ChartSubItems
    {
      public bool Visible { get; set; } = true;
      public Color Color { get; set; } = Color.Gray;
      public bool UseMaterial { get; set; } = false;
      /// <summary>
      /// Every new item calls BitmapFromResource for its default image.
      /// </summary>
      public Image Material { get; set; } = Utilities.BitmapFromResource("None.jpg");
      public string MatType { get; set; } = "None";
    }

    public class BridgeLayer
    {
      public List<Sub> SubList { get; set; } = new List<Sub>();
      public List<Super> SuperList { get; set; } = new List<Super>();
    }

    public class Sub
    {
      public bool Visible { get; set; }
      public Color Color { get; set; }
    }

    public class Super
    {
      public bool Visible { get; set; }
      public Color Color { get; set; }
    }

    /// <summary>
    /// Draws nothing when the active section has no hydraulic sections. When more than one
    /// cross-section is visible, it clears them and returns, so they must be computed again before
    /// anything shows.
    /// </summary>
    private void DrawHydraulicSections(Graphics g)
    {
      if (ActiveSection?.Hydraulic.HydSections.Count == 0) return;
      if (XSectionList.Count(i => i.Visible) > 1)
      {
        ActiveSection?.Hydraulic.HydSections.Clear();
        return;
      }

      var MaximumStations = new List<double>();
      var MinimumStations = new List<double>();
      // Max and Min throw on an empty HData list, so a section with no points ends the drawing
      // pass here instead of throwing out of the paint.
      try
      {
        MaximumStations = ActiveSection.Hydraulic.HydSections.Select(hS => hS.HData.Max(i => i.Station)).ToList();
        MinimumStations = ActiveSection.Hydraulic.HydSections.Select(hS => hS.HData.Min(i => i.Station)).ToList();
      }
      catch (Exception)
      {
        return;
      }

      // Midpoint of the full span of all sections, used as the symbol's station; sections spanning
      // 10–40 and 40–90 give (90 + 10) / 2 = 50.
      var xStation2 = (MaximumStations.Max(i => i) + MinimumStations.Min(i => i)) / 2;
      var hydSections = new List<PointF[]>();
      int count = -1;
      foreach (var hydSection in ActiveSection.Hydraulic.HydSections)
      {
        count++;
        List<HydraulicSectionPoints> pointss = hydSection.HData;
        // Hidden sections are skipped entirely: no fill, boundary line, labels or symbol.
        if (hydSection.Visible == false) continue;
        var points = new PointF[pointss.Count];
        var count1 = 0;
        // The highest elevation of this section's outline serves as the water-surface elevation
        // for the symbol.
        var maxWidth = pointss.Max(i => i.Elevation);
        PointF lastPoint = new PointF();
        foreach(var points1 in pointss)
        {
          var elevation = points1.Elevation;
          var station = points1.Station;
          var valuesIterator = P(station, elevation);
          // P maps station and elevation to panel coordinates; the last outline point is kept as
          // the vertical anchor for the labels.
          if (count1 == pointss.Count - 1) lastPoint = P(station, elevation);
          points[count1++] = valuesIterator;
        }
        hydSections.Add(points);
        var myBrush = new SolidBrush(hydSection.Color);
        var myPen = new Pen(Color.Transparent);
        g.DrawPolygon(myPen, points);
        g.FillPolygon(myBrush, points);
        myBrush.Dispose();
        myPen.Dispose();
        // A vertical black line at the section's right end, from Wsel down to EndEl, separates it
        // from the next section.
        g.DrawLine(Pens.Black, P(hydSection.EndSta, hydSection.Wsel), P(hydSection.EndSta, hydSection.EndEl));
        // A single section gets only its fill and boundary line, with no labels.
        if (ActiveSection.Hydraulic.HydSections.Count > 1)
        {
          var max = lastPoint.Y;

          float width = points.Max(i => i.X);
          var minWidth = points.Min(i => i.X);
          // Labels are centred on the midpoint of the polygon's screen X range.
          var xStation = (width + minWidth) / 2d;

          if (IsVelocityChecked)
          {
            var values = $"{hydSection.Velocity:0.00} " + Brease.VelocityUnit;
            var width1 = g.MeasureString(values, DefaultFont).Width;
            // Velocity, discharge and stress use fixed rows one, two and three font heights below
            // the anchor, so unchecked rows leave gaps.
            g.DrawString(values, DefaultFont, TextBrush,
              (float)(xStation - width1 / 2d), max + DefaultFont.Height * 1);
          }


          if (IsDischargeChecked)
          {
            var values = $"{hydSection.UnitDischarge:0} " + Brease.UnitDischargeUnit;
            var width1 = g.MeasureString(values, DefaultFont).Width;
            g.DrawString(values, DefaultFont, TextBrush,
              (float)(xStation - width1 / 2d), max + DefaultFont.Height * 2);
          }


          if (IsStressChecked)
          {
            var values = $"{hydSection.ShearStress:0.00} " + Brease.ShearStressUnit;
            var width1 = g.MeasureString(values, DefaultFont).Width;
            g.DrawString(values, DefaultFont, TextBrush,
              (float)(xStation - width1 / 2d), max + DefaultFont.Height * 3);
          }
        }

        var trueCross = 1.0;
        var reducedCross = trueCross / 3;
        // Inverted triangle with its tip on the water surface, 0.7 chart units wide on each side
        // and 0.7 tall, so it scales with zoom. It is drawn once for every visible section, at the
        // shared station but at that section's own highest elevation.
        PointF[] crossWaterDirection =
        {
          P(xStation2, maxWidth),
          P(xStation2 + 0.7, maxWidth + 0.7),
          P(xStation2 - 0.7, maxWidth + 0.7),
          P(xStation2, maxWidth),
        };
        g.DrawPolygon(Pens.Black, crossWaterDirection);
        g.FillPolygon(Brushes.Black, crossWaterDirection);

        // A long line spanning ±1 station a third of a unit below, then a short one spanning ±0.25
        // (1 / 2 / 2) two thirds below.
        g.DrawLine(Pens.Black, P(xStation2 - trueCross, maxWidth - reducedCross),
          P(xStation2 + trueCross, maxWidth - reducedCross));
        g.DrawLine(Pens.Black, P(xStation2 - trueCross / 2 / 2, maxWidth - reducedCross * 2),
          P(xStation2 + trueCross / 2 / 2, maxWidth - reducedCross * 2));
      }
    }


    private void ManningKeyDown(object sender, KeyPressEventArgs e)
    {
      // If no "nValue" box is on the panel, this empty stand-alone box is read, and its text fails
      // to parse.
      var tb = new TextBox();
      foreach (var c in Panel.Controls)
        if (c is TextBox)
          if((c as TextBox).Name == "nValue")tb = c as TextBox;

      if (e.KeyChar == '\r')
      {
        var value = 0.0;
        if (double.TryParse(tb.Text, out value) == true)
        {
          // Only values strictly between 0.01 and 0.3 are stored. After a rejected value the box
          // stays and Freeze is left unchanged, so the user can retype.
          if(value > 0.01 && value < 0.3) ActiveSection.Hydraulic.NList.Last().Value = value; 
          else
          {
            MessageBox.Show($"Value should be greater than {Constants.MinManning} and less than {Constants.MaxManning}");
            return;
          }
        }
        else
        {
          MessageBox.Show("Value is not a number.");
          return;
        }

        // After a valid entry the box is removed and mouse tracking resumes.
        Panel.Controls.Remove(tb);
        Freeze = false;
        // A mouse past the last ground point ends n entry, with Gradient called before the redraw.
        if (FindMouseStation(CurMouse) > ActiveSection.Data.Last().Station)
        {
          Gradient();
          Mannings = false;
        }
        Panel.Refresh();
      }
    }


    private void AddNValues()
    {
      var station = FindMouseStation(CurMouse);
      foreach (var item in ActiveSection.Data)
      {
        // The tolerance is DetermineRange() / 50; a range of 200 gives ±4, so a mouse at 102 snaps
        // to a point at 100.
        var range = DetermineRange() / 50;
        // Flag blocks further snaps until the mouse leaves the tolerance around SnapData, so only
        // the first point in range snaps. SnapData must already be set whenever Flag is false.
        if (station <= item.Station + range && station >= item.Station - range && Flag)
        {
          SnapData = item;
          var targetPoint = P(item.Station, item.Elevation);
          var targetP = new Point((int)targetPoint.X, (int)targetPoint.Y);
          targetP.X += Brease.Left + Panel.Left + 3;
          targetP.Y += Brease.Top + Panel.Top + 18;
          Flag = false;
        }
        else if (station >= (SnapData.Station + range) || station <= (SnapData.Station - range))
        {
          Flag = true;
        }
      }
    }
  }

  public class XStationList : List<double>
  {
  }

  public class XElevationList : List<double>
  {
  }
}

/*
 * Shows an about box whose icon comes from a bitmap file and whose client area is painted on every
 * repaint. OnPaint draws a 140 by 90 gradient panel at the left and fills it with a three by three
 * grid of khaki hexagons joined by short links. It traces thick gold lines over some of their
 * edges and writes the product name, version and website to the right. All positions follow the
 * client area's vertical centre y, so the picture stays vertically centred when the window is
 * resized.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace brilaTro
{
    public class AboutDlg : Form
    {
       public  System.IntPtr Hicon;
       public AboutDlg()
           : base()
       {

            // The file name is relative, so it is looked up in the process's current directory;
            // the Bitmap constructor throws if it cannot be opened.
            Bitmap image = new Bitmap("logo3.bmp");
            image.MakeTransparent();
           // GetHicon creates a native icon handle from the bitmap, kept in the public Hicon
           // field; Icon.FromHandle wraps it without taking ownership.
           Hicon = image.GetHicon();
           Icon ic = Icon.FromHandle(Hicon);
           this.Icon = ic;
           this.Text = "About obvitecSmart smartMove";
           this.Location = new Point(200, 200);
           this.Size = new Size(400, 250);
           this.MaximizeBox = false;
           this.MinimizeBox = false;

       
       }
        private void drawFig()
        {
            Graphics g = this.CreateGraphics();
           

            g.Dispose();
        }

        /// <summary>
        /// Routine to draw the dialog
        /// </summary>
        /// <param name="e"></param>

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            // The gradient runs across x 10 to 150, the same span as the panel below, so the panel
            // shades from dark blue at its left to blue at its right.
            LinearGradientBrush linearGradientBrush = new LinearGradientBrush(

                new Point(10, 0), new Point(150, 0),
                Color.FromArgb(0, 0, 90),   //Opaque dark blue
                Color.FromArgb(0, 0, 255));  //Opaque blue
            Pen p = new Pen(Color.Khaki, 2);
            Pen p1 = new Pen(Color.Gold, 6); 

            Rectangle rectangle;
            rectangle = ClientRectangle;
            int y;
            // The client area is smaller than the 400 by 250 window, so y is half the client
            // height, not 125.
            y = (rectangle.Top + rectangle.Bottom) / 2;


            // The panel spans x 10 to 150 and y - 45 to y + 45, exactly the area the nine hexagons
            // fill.
            g.DrawRectangle(p,  10, y - 45, 140, 90);
            g.FillRectangle(linearGradientBrush, 10, y - 45, 140, 90);


            int rectmid = 0;
            // Every hexagon uses the same six points, (r+10, y), (r+19, y-15), (r+34, y-15),
            // (r+45, y), (r+34, y+15), (r+19, y+15), so it is 35 wide and 30 tall; with rectmid r
            // = 0 it spans x 10 to 45. Gold lines use the 6-wide pen p1 along chosen edges.
            Point[] pts = { new Point(rectmid + 10, y), new Point(rectmid + 10 + 9, y - 15), new Point(rectmid + 10 + 24, y - 15), new Point(rectmid + 10 + 24 + 11, y), new Point(rectmid + 10 + 24, y + 15), new Point(rectmid + 10 + 9, y + 15) };
            g.DrawPolygon(p, pts);
            g.DrawLine(p1, pts[0], pts[5]);
            g.DrawLine(p1, pts[5], pts[4]);
            g.DrawLine(p1, pts[4], pts[3]);


            // r = 52 places the second hexagon at x 62 to 97, leaving a 17-pixel gap that a link
            // from pts[3] to pt[0] bridges.
            rectmid = 10 + 24 + 18;

            Point[] pt = { new Point(rectmid + 10, y), new Point(rectmid + 10 + 9, y - 15), new Point(rectmid + 10 + 24, y - 15), new Point(rectmid + 10 + 24 + 11, y), new Point(rectmid + 10 + 24, y + 15), new Point(rectmid + 10 + 9, y + 15) };
            g.DrawLine(p, pts[3], pt[0]);
            g.DrawPolygon(p, pt);
            g.DrawLine(p1, pts[3], pt[0]);
            g.DrawLine(p1, pt[0], pt[5]);
            g.DrawLine(p1, pt[5], pt[4]);
            g.DrawLine(p1, pt[4], pt[3]);
            g.DrawLine(p1, pt[3], pt[2]);

            // r = 105 places the third hexagon at x 115 to 150, ending at the panel's right edge;
            // the link from pt[3] at x 97 to pta[0] at x 115 closes the 18-pixel gap.
            rectmid = 105;

            Point[] pta = { new Point(rectmid + 10, y), new Point(rectmid + 10 + 9, y - 15), new Point(rectmid + 10 + 24, y - 15), new Point(rectmid + 10 + 24 + 11, y), new Point(rectmid + 10 + 24, y + 15), new Point(rectmid + 10 + 9, y + 15) };
            g.DrawLine(p, pt[3], pta[0]);
            g.DrawLine(p1, pta[0], pta[1]);
            g.DrawLine(p1, pta[0], pta[5]);
            g.DrawPolygon(p, pta);


            // The top row shifts every point up 30, spanning y - 45 to y - 15 and touching the
            // middle row; the bottom row below shifts down 30 to span y + 15 to y + 45.
            rectmid = 0;
            Point[] ptn = { new Point(rectmid + 10, y - 30), new Point(rectmid + 10 + 9, y - 15-30), new Point(rectmid + 10 + 24, y - 15-30), new Point(rectmid + 10 + 24 + 11, y-30), new Point(rectmid + 10 + 24, y + 15-30), new Point(rectmid + 10 + 9, y + 15-30) };
            g.DrawPolygon(p, ptn);

            rectmid = 10 + 24 + 18;

            Point[] ptc = { new Point(rectmid + 10, y - 30), new Point(rectmid + 10 + 9, y - 15-30), new Point(rectmid + 10 + 24, y - 15-30), new Point(rectmid + 10 + 24 + 11, y-30), new Point(rectmid + 10 + 24, y + 15-30), new Point(rectmid + 10 + 9, y + 15-30) };
            g.DrawLine(p, ptn[3], ptc[0]);
            g.DrawPolygon(p, ptc); 
            g.DrawLine(p1, ptc[4], ptc[3]);

            rectmid = 105;

            Point[] ptd = { new Point(rectmid + 10, y - 30), new Point(rectmid + 10 + 9, y - 15-30), new Point(rectmid + 10 + 24, y - 15-30), new Point(rectmid + 10 + 24 + 11, y-30), new Point(rectmid + 10 + 24, y + 15-30), new Point(rectmid + 10 + 9, y + 15-30) };
            g.DrawLine(p1, ptc[3], ptd[0]);
            g.DrawLine(p1, ptd[0], ptd[1]);
            g.DrawLine(p1, ptd[0], ptd[5]);
            g.DrawPolygon(p, ptd);



            rectmid = 0;
            Point[] ptm = { new Point(rectmid + 10, y + 30), new Point(rectmid + 10 + 9, y - 15+30), new Point(rectmid + 10 + 24, y - 15+30), new Point(rectmid + 10 + 24 + 11, y+30), new Point(rectmid + 10 + 24, y + 15+30), new Point(rectmid + 10 + 9, y + 15+30) };
            g.DrawPolygon(p, ptm);

            rectmid = 10 + 24 + 18;

            Point[] ptr = { new Point(rectmid + 10, y + 30), new Point(rectmid + 10 + 9, y - 15+30), new Point(rectmid + 10 + 24, y - 15+30), new Point(rectmid + 10 + 24 + 11, y+30), new Point(rectmid + 10 + 24, y + 15+30), new Point(rectmid + 10 + 9, y + 15+30) };
            g.DrawLine(p, ptm[3], ptr[0]);
            g.DrawPolygon(p, ptr);


            rectmid = 105;

            Point[] pty = { new Point(rectmid + 10, y + 30), new Point(rectmid + 10 + 9, y - 15+30), new Point(rectmid + 10 + 24, y - 15+30), new Point(rectmid + 10 + 24 + 11, y+30), new Point(rectmid + 10 + 24, y + 15+30), new Point(rectmid + 10 + 9, y + 15+30) };
            g.DrawLine(p, ptr[3], pty[0]);
            g.DrawLine(p1, pty[1], pty[2]);
            g.DrawLine(p1, pty[2], pty[3]);
            g.DrawLine(p1, pty[3], pty[4]);
            g.DrawPolygon(p, pty); 



            // Text starts at x 200, right of the logo, which ends at x 150; the three lines sit 40
            // pixels apart, starting at y - 50.
            Font fnt = new Font("Arial", 16);
            SolidBrush sb = new SolidBrush(Color.Black);
            PointF pf = new PointF(200, y - 50);

            g.DrawString("SmartMove", fnt, sb, pf);

            fnt.Dispose();
            fnt = new Font("Arial", 14);
            pf = new PointF(200, y - 10);

            g.DrawString("Version 1.0", fnt, sb, pf);

            sb.Dispose();
            sb = new SolidBrush(Color.Blue);
            fnt.Dispose();
            fnt = new Font("Arial", 10);
            pf = new PointF(200, y + 30);

            g.DrawString("www.obvitecSmart.example", fnt, sb, pf);
            // Each paint releases the GDI objects it made.
            fnt.Dispose();
            sb.Dispose();
            linearGradientBrush.Dispose();
            p.Dispose();
            p1.Dispose();

        }


    }
}

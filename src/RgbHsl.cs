/*
 * Converts between 8-bit RGB colors and hue, saturation and lightness held as doubles from 0 to 1.
 * The static methods do not read the public fields.
 */
using UnityEngine;
using System;
public class RgbHsl : MonoBehaviour {
    public Color32 _rgb;
    public double _h;
    public double _s;
    public double _l;

    /// <summary>
    /// For pure red, with h 0, sl 1 and l 0.5: v is 1 and m is 0, the sextant is 0 with fract 0,
    /// and the result is 255, 0, 0.
    /// </summary>
    public static Color32 HSL2RGB(double h, double sl, double l) 
    {
        double v;
        double r, g, b;
        r = l;   // default to gray
        g = l;
        b = l;
        // v is the largest channel and m, below, the smallest; each sextant covers one sixth of
        // the hue range.
        v = (l <= 0.5) ? (l * (1.0 + sl)) : (l + sl - l * sl);
        // At zero lightness, v is 0 and the color stays black. At zero saturation, v, m, mid1 and
        // mid2 all equal l, which gives a gray.
        if (v > 0) 
        {
            double m;
            double sv;
            int sextant;
            double fract, vsf, mid1, mid2;

            m = l + l - v;
	        sv = (v - m ) / v;
	        h = (h == 1.0 ? 0.0 : h) * 6.0;
	        sextant = (int)h;
	        fract = h - sextant;
	        vsf = v * sv * fract;
	        mid1 = m + vsf;
	        mid2 = v - vsf;
	        // An h of exactly 1 is treated as 0, so it falls in sextant 0 like red.
	        switch (sextant) 
            {
		        case 0:
			        r = v;
			        g = mid1;
			        b = m;
			        break;
		        case 1:
			        r = mid2;
			        g = v;
			        b = m;
			        break;
		        case 2:
			        r = m;
			        g = v;
			        b = mid1;
			        break;
		        case 3:
			        r = m;
			        g = mid2;
			        b = v;
			        break;
		        case 4:
			        r = mid1;
			        g = m;
			        b = v;
			        break;
		        case 5:
			        r = v;
			        g = m;
			        b = mid2;
			        break;
	        }
        }
        // Convert.ToByte rounds each channel, so channels must stay within 0 to 1 or the
        // conversion throws OverflowException.
        return new Color32
            {
                r = System.Convert.ToByte(r * 255.0f),
                g = System.Convert.ToByte(g * 255.0f),
                b = System.Convert.ToByte(b * 255.0f)   
            };
    }
    
    // R,G,B from 0-255, H from 0-1, S from 0-1, L from 0-1
    public static void RGB2HSL(Color32 rgb, out double h, out double s, out double l) 
    {
        double r = rgb.r / 255.0;
        double g = rgb.g / 255.0;
        double b = rgb.b / 255.0;
        h = 0;
        s = 0;
        l = 0;
        double v;
        v = System.Math.Max(r, g);
        v = System.Math.Max(v, b);
        double m;
        m = System.Math.Min(r, g);
        m = System.Math.Min(m, b);
        l = (m + v) / 2.0;
        // Black returns here with all outputs 0; grays return below with l set and h and s left at
        // 0.
        if (l <= 0.0) 
        {
            return;
        }
        double vm;
        vm = v - m;
        s = vm;
        if (s > 0.0)
        {
            s /= (l <= 0.5) ? (v + m ) : (2.0 - v - m) ;
        } 
        else
        {
            return;
        }
        double r2;
        double g2;
        double b2;
        r2 = (v - r) / vm;
        g2 = (v - g) / vm;
        b2 = (v - b) / vm;
        // The hue formula is chosen by the largest channel. Pure red, 255, 0, 0, takes 5.0 + b2
        // with b2 = 1, which gives 6 and then h = 1.0 after the division; HSL2RGB treats 1.0 as 0.
        if (r == v) 
        {
            h = (g == m ? 5.0 + b2 : 1.0 - g2);
        } 
        else if (g == v) 
        {
            h = (b == m ? 1.0 + r2 : 3.0 - b2);
        } 
        else 
        {
            h = (r == m ? 3.0 + g2 : 5.0 - r2);
        }
        h /= 6.0;
    }
}

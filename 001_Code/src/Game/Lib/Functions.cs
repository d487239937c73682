/*
 * Static helpers for a Unity UI game: DOTween-driven repeating callbacks, list shuffling, number
 * and rich-text formatting, stock-style colouring of Text, conversions between world, viewport and
 * canvas coordinates, angle and direction math, loading web images into sprites, and cropping a
 * Resources texture around a background colour. The class keeps no state of its own. Each method
 * works only from its arguments and from Unity globals such as Screen, Camera.main and a scene
 * object named UIRoot. Several helpers chain: the gold formatter rounds through numberFormat, the
 * stock setters format through numberFormatStr, and the direction and angle methods go through
 * mathTraingleForSideGap or _mathTriangle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Game.Lib {
    public class Functions {
        public static void doTweenDelay(float delayedTimer, int loopTimes, Action cb)
        {
            float timer = 0;
            // Tweens a throwaway local from 0 to 1 only to get timing: each pass lasts
            // delayedTimer seconds and fires cb when it completes, so cb runs loopTimes times in
            // all (DOTween treats -1 as endless).
            DOTween.To(() => timer, x => timer = x, 1, delayedTimer).OnStepComplete(() => {
                cb();
            }).SetLoops(loopTimes);
        }
        /** 
          * 将List排序打乱
          * @param 待打乱数组
          * @return 打乱后的数组
        */
        public static List<T> Shuffle<T>(List<T> list)
        {
            var random = new System.Random();
            var newList = new List<T>();
            foreach (var item in list)
            {
                // Inserting each item at a random index from 0 to Count inclusive yields a random
                // permutation; the input list is left as it was and a new list is returned.
                newList.Insert(random.Next(newList.Count + 1), item);
            }
            return newList;
        }
        /*
         * 格式化显示金币 参数long int
         */
        public static string userShortGoldNum(long gold) {
            long userGold = (long)gold;
            // Integer division picks the unit: 150000000 gives 1.5 plus the larger suffix, 12345
            // gives 1.2 plus the smaller suffix, and values under 10000 are printed as they are.
            if ((userGold / 100000000) >= 1) {
                return numberFormat((double)(userGold / 100000000.0), 1) + "亿";
            } else if ((userGold / 10000) >= 1) {
                return numberFormat((double)(userGold / 10000.0), 1) + "万";
            }
            return userGold.ToString();
        }
        //获取scrollview子坐标 根据宽度和高度已经当前i,j坐标
        public static Vector2 getScrollViewContextPos(int i, int j, float startPosx, float startPosy, float width, float height, float gap) {
            // Grid cell origin, with gap added between cells: i=2, width 100, gap 10 and startPosx
            // 0 give x=220.
            return new Vector2(startPosx + (width + gap) * i, startPosy + (height + gap) * j);
        }

        //加载WWW网络图片，并且适配img大小
        public static void loadWWWImage(Image img, string url)
        {
            // Runs the download as a coroutine through IEnumeratorTool, so the sprite is set on a
            // later frame and not before this method returns.
            IEnumeratorTool.StartCoroutine(LoadSpriteByWWW(url, img));
        }

        //加载WWW网络图片，并且适配img大小
        private static IEnumerator LoadSpriteByWWW(string _url, Image _image)
        {
            WWW _www = new WWW(_url);
            yield return _www;
            if (_www.error == null)
            {
                // Makes a sprite from the whole downloaded texture with a centred pivot; on error
                // the Image keeps its old sprite and the error is logged. The WWW object is
                // disposed in both cases.
                _image.sprite = Sprite.Create(_www.texture, new Rect(0, 0, _www.texture.width, _www.texture.height), new Vector2(0.5f, 0.5f));
            }
            else { Debug.LogError(_www.error); }
            _www.Dispose();
        }
        /**
         * 字符串转日期格式
        */
        public static string strToDateFormat(string datetimestr, string format) {
            // Convert.ToDateTime throws FormatException when the text cannot be parsed, and how it
            // parses depends on the current culture.
            DateTime dt = Convert.ToDateTime(datetimestr);             //转换为DateTime类型  
            return dt.ToString(format);
        }
        //设置股票相关颜色（股价和涨跌比）
        public static void setStockValAndColor(Text text, double val, double compare, string ext = "") {
            // Colour shows the change against compare: equal is white, higher is red, lower is
            // green; the value is always shown with two decimals.
            if (val == compare) {
                text.color = Color.white;
            } else if (val > compare) {
                text.color = Color.red;
            } else {
                text.color = Color.green;
            }
            text.text = numberFormatStr(val, 2) + ext;
        }

        public static void setToGray(Image img) {
            UIGray.SetUIGray(img);
        }
        public static void setToNonGray(Image img) {
            UIGray.Recovery(img);
        }

        public static void setToGray(SpriteRenderer img)
        {
            UIGray.SetUIGray(img);
        }
        public static void setToNonGray(SpriteRenderer img)
        {
            UIGray.Recovery(img);
        }
        //设置股票相关颜色（股价和涨跌比）
        public static void setStockValAndColor(Text text, double val, string ext = "") {
            // Same colouring as the overload above, but measured against zero, for values that
            // already hold a change.
            if (val == 0) {
                text.color = Color.white;
            } else if (val > 0) {
                text.color = Color.red;
            } else {
                text.color = Color.green;
            }
            text.text = numberFormatStr(val, 2) + ext;
        }

        //3d物体转换到UI上
        public static Vector3 WorldToUI(Camera camera,Vector3 pos)
        {
            // Looks up the scene object named UIRoot on every call; it must exist and carry a
            // CanvasScaler, or this line throws.
            CanvasScaler UIRoot = GameObject.Find("UIRoot").GetComponent<CanvasScaler>();

            float width = UIRoot.referenceResolution.x;
            float height = UIRoot.referenceResolution.y;

            Vector3 screenPos = camera.WorldToViewportPoint(pos);

            // The viewport point (0..1) is scaled to the reference resolution and shifted so the
            // centre is the origin: with 1920x1080, viewport (0.5,0.5) maps to (0,0) and (1,1) to
            // (960,540).
            return new Vector3(screenPos.x * width - width * 0.5f, screenPos.y * height - height * 0.5f, 0);
        }

        //根据位置换算成canva坐标
        public static Vector2 WordToScenePoint(Vector3 wordPosition, CanvasScaler scaler)
        {
            CanvasScaler canvasScaler = scaler;
            Vector2 referenceResolution = canvasScaler.referenceResolution;
            float scale = 0;
            // Blends the width and height ratios by matchWidthOrHeight: screen 1280x720 with
            // reference 1920x1080 gives 0.667 for any match value, so a screen point is divided by
            // 0.667 into reference units from the bottom-left.
            scale = (Screen.width / referenceResolution.x * (1 - canvasScaler.matchWidthOrHeight))
                    + (Screen.height / referenceResolution.y * canvasScaler.matchWidthOrHeight);

            Vector2 tmp = Camera.main.WorldToScreenPoint(wordPosition);
            return new Vector2(tmp.x / scale, tmp.y / scale);
        }

        public static string getColorText(string color, string text) {
            // The caller passes the hex digits without '#'; colorTextStr below expects the colour
            // with its '#'.
            return "<color=\"#" + color + "\">" + text + "</color>";
        }

        /** 根据两点计算出x轴与向量的夹角 z true为z方向，false为y方向
         */
        public static float mathTriangle(Vector3 startPoint,Vector3 targetPoint,bool isZ = true)
        {

            // Projects both points onto the xz plane (ground) or the xy plane before measuring the
            // angle.
            if (isZ)
            {
                Vector2 mStartPoint = new Vector2(startPoint.x, startPoint.z);
                Vector2 mTargetPoint = new Vector2(targetPoint.x, targetPoint.z);
                return _mathTriangle(mStartPoint, mTargetPoint);
            }
            else {
                Vector2 mStartPoint = new Vector2(startPoint.x, startPoint.y);
                Vector2 mTargetPoint = new Vector2(targetPoint.x, targetPoint.y);
                return _mathTriangle(mStartPoint, mTargetPoint);
            }
        }





        //计算斜边与水平轴的夹角
        private static float _mathTriangleNormal(Vector2 startPoint, Vector2 targetPoint)
        {
             float dirX = targetPoint.x - startPoint.x;
             float radius = Mathf.Atan2(-(targetPoint.y - startPoint.y), dirX);
             // Radians to degrees, with negative results moved into 0..360 and then negated, so
             // the result lies in (-360, 0]: target one unit right and one unit up gives
             // Atan2(-1,1) = -45, then 315, returned as -315.
             float angle = 360 * (radius / (Mathf.PI * 2));
             if (angle < 0)
             {
                 angle = 180 + (180 + angle);
             }
             return -(float)Math.Round(angle, 5);
        }

        //上下左右正方向的向量角度
        private static float _mathTriangle(Vector2 startPoint, Vector2 targetPoint) {
            // Negating both deltas measures from the opposite axis: target straight above start
            // gives Atan2(-1, -0) = -90, then 270, returned as -270.
            float dirX = -(targetPoint.x - startPoint.x);
            //暴跌上下差异，所以需要区分
            float radius = Mathf.Atan2(-(targetPoint.y - startPoint.y), dirX);

            float angle = 360 * (radius / (Mathf.PI * 2));
            if (angle < 0) {
                angle = 180 + (180 + angle);
            }
            return -(float)Math.Round(angle, 5);
        }
        //变色字符串
        public static string colorTextStr(string str, string color = "#ecbc58")
        {
            return "<color=" + color + ">"+str + "</color>";
        }
        //数字格式化
        public static string numberFormatStr(double val,int saveCount = 2) {
            // The format keeps at least one integer digit and exactly saveCount decimals: 3.14159
            // with 2 gives 3.14, 0.5 gives 0.50; zero or less prints the value unformatted.
            if (saveCount <= 0)
            {
                return val.ToString();
            }
            string format = "#0.";
            while (saveCount-- > 0) {
                format += "0";
            }
            return val.ToString(format);
        }

        //数字格式化
        public static double numberFormat(double val, int saveCount = 2) {
            if (saveCount <= 0)
            {
                // With no decimals wanted the value is truncated toward zero by the long cast, not
                // rounded.
                return (long)(val);
            }
            string format = "#0.";
            while (saveCount-- > 0)
            {
                format += "0";
            }
            // Rounds through the formatted text and parses it back; being a double, trailing zeros
            // are not kept, so 2.0 returns as 2.
            string tempStr = val.ToString(format);
            if (tempStr.IndexOf(".") == -1) {
                return double.Parse(val.ToString(format) + ".00");
            } else {
                return double.Parse(val.ToString(format));
            }
            
        }

        /** 根据两点计算出x轴与向量的夹角
         */
        public static float mathTriangle(Vector2 startPoint,Vector2 targetPoint)
        {
            return _mathTriangle(startPoint, targetPoint);
        }

        public static float mathTriangleNormal(Vector2 startPoint, Vector2 targetPoint)
        {
            return _mathTriangleNormal(startPoint, targetPoint);
        }

        public static string createUUid() {
            return Guid.NewGuid().ToString();
        }

        /**
         * 根据角度求水平 垂直 zIndex =2为2d ，否则为3d
         * */
        public static Vector3 mathDirectForAngle(Vector3 origin, float angle,float length = 1,int zIndex=2)
        {
            Vector2 PointA = Vector2.zero;
            // % keeps the sign, so a negative multiple of 90 is moved into 0..359 for the switch.
            // Exact multiples of 90 use the same vectors as mathTraingleForSideGap, without its
            // sin/cos rounding error.
            angle = angle % 360;
            if (angle % 90 == 0) {
                switch (((int)angle + 360) % 360) {
                    case 0:
                        PointA = new Vector2(-length, 0);
                        break;
                    case 90:
                        PointA = new Vector2(0, length);
                        break;
                    case 180:
                        PointA = new Vector2(length, 0);
                        break;
                    case 270:
                        PointA = new Vector2(0, -length);
                        break;
                }
            } else {
                PointA = mathTraingleForSideGap(length,angle);
            }
            // zIndex 2 adds the offset on x and y; any other value puts its second part on z for a
            // ground-plane direction.
            Vector3 PointB; ;
            if (zIndex == 2) {
                PointB = new Vector3(origin.x + PointA.x, origin.y + PointA.y, origin.z);
            } else {
                PointB = new Vector3(origin.x + PointA.x, origin.y, PointA.y + origin.z);
            }
           
            return PointB;
        }
        /** 根据角度取坐标
          */
        public static Vector2 mathAngleToPosition(float x, float y, int angle,float length = 1) {
            // Uses the same mirrored convention as mathTraingleForSideGap: angle 0 points toward
            // negative x.
            Vector2 pos = mathTraingleForSideGap(length,angle);
            return new Vector2(x + pos.x, y + pos.y);
        }

        /** 根据角度取坐标
        */
        public static Vector2 mathCircumferencePosition(Vector2 pos ,float  angle,float r)
        {
            
            // Standard convention, unlike the helpers around it: angle 0 points toward positive x
            // and angles turn counter-clockwise.
            double x = r * Math.Cos(angle * Math.PI / 180);
            double y = r *Math.Sin(angle * Math.PI / 180);

            return new Vector2((float)x+pos.x, (float)y+pos.y);
        }

  
        // 已知长边斜边长度 求坐标
        public static Vector2 mathTraingleForSideGap(float hyp_length, float angle)
        {
            float radius = angle * Mathf.PI / 180;
            float y = Mathf.Sin(radius) * hyp_length;
            // x is negated, so 0 degrees gives (-length, 0) and 90 gives (0, length), matching the
            // switch in mathDirectForAngle.
            return new Vector2( -Mathf.Cos(radius) * hyp_length, y);
        }
        //已知斜边长度 和一个直角边 求另外一条边的
        public static float mathPositionWithHypotenuse(float hyp_length, float px_length)
        {
           // Pythagoras for the missing side: 5 and 3 give 4; a side longer than the hypotenuse
           // gives NaN.
           return  Mathf.Sqrt(hyp_length * hyp_length - px_length * px_length);
        }
        //求距离
        public static float mathTriDistance(Vector3 sp, Vector3 ep, bool is2dZ = true)
        {
            float x = sp.x - ep.x;
            float z;
            if (is2dZ)
            {
                z = sp.z - ep.z;
            }
            else {
                z = sp.y - ep.y;
            }
            // Planar distance that ignores the third axis: z is dropped when is2dZ is true, y
            // otherwise.
            return Mathf.Sqrt(x * x + z * z);
        }
        /** 切割png，去掉多余的背景，减小图片大小 
         */
        public static Texture2D splitePngEliminateTransParent(string inPath, int ingronPx, int ingronPy)
        {
            Texture2D tex = Resources.Load<Texture2D>(inPath);
            //获取去灰度值
            Color cl = tex.GetPixel(ingronPx, ingronPy);
            int startX = tex.width;
            int endX = 0;
            int startY = tex.height;
            int endY = 0;
            //清除多余的背景,得到一张去极多余像素的图片
            for (int i = 0; i < tex.height; i++)
            {
                for (int j = 0; j < tex.width; j++)
                {
                    Color cl2 = tex.GetPixel(j, i);
                    // Only RGB is compared here, so any pixel of a different colour widens the
                    // bounding box whatever its alpha.
                    if (cl.r != cl2.r || cl.g != cl2.g || cl.b != cl2.b)
                    {
                        startX = startX > j ? j : startX;
                        startY = startY > i ? i : startY;
                        endX = endX < j ? j : endX;
                        endY = endY < i ? i : endY;
                    }
                }
            }
            int width;
            width = endX - startX + 1;
            int height;
            height = endY - startY + 1;
            Texture2D newTex = new Texture2D(width, height);
            Color transparent = Color.clear;
            transparent.a = 0;
            for (int i = startX; i <= endX; i++)
            {
                for (int j = startY; j <= endY; j++)
                {
                    // Color equality also compares alpha; pixels matching the background become
                    // fully transparent while the rest are copied to their place in the cropped
                    // texture.
                    if (cl == tex.GetPixel(i, j))
                    {
                       
                        newTex.SetPixel(i - startX, j - startY, transparent);

                    }
                    else
                    {
                        newTex.SetPixel(i - startX, j - startY, tex.GetPixel(i, j));
                    }
                }
            }
            // Apply uploads the SetPixel changes to the GPU; without it the texture would not show
            // them.
            newTex.Apply();
            return newTex;
        }



        public static void savePng(Texture2D tex,string path)
        {
            byte[] bytes;
            bytes = tex.EncodeToPNG();
            // Overwrites any file already at the path.
            System.IO.File.WriteAllBytes(path, bytes);
        }


        //通用随机数
        public static int random(int sval, int eval)
        {
            // Range with int arguments excludes its upper bound, so the increment makes eval
            // inclusive: random(1,6) returns 1 to 6.
            eval++;
            return UnityEngine.Random.Range(sval, eval);
        }
    }
}

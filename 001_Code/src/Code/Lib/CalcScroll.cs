/*
 * Lays out grid and list items inside a scroll content area. The getContextSize overloads compute
 * a grid's total size from the item count, cell size, gaps and column count, and the getPos
 * overloads give a cell's anchored position from its row, its column and an origin offset.
 * updateScrollContext and updateScaleContextRowsAndCols combine the two: they resize the content
 * height, place each RectTransform in its grid cell with the grid centred on the origin, and play
 * a DOTween drop-in in which lower rows arrive later. getContentSize_irregular does the same for
 * one column of items whose heights differ.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;
using BDFramework.UFlux;
// 动态计算列表长度
namespace Code.Lib
{
	public class CalcScroll
	{
		public static Vector2 getContextSize(int count, float width, float height, float gap,int cols_count=1)
		{
            // The row count is count divided by cols_count, rounded up: count 7 with 3 columns
            // gives 2, then 3. Each side is n cells plus n-1 gaps, so width 100, gap 10 and 3
            // columns give 320. A count of 0 gives a height of -gap, and cols_count 0 throws
            // DivideByZeroException.
            int row_count = count / cols_count;
            //如果不是以cols_count的倍数
            if (count % cols_count > 0)
            {
                row_count++;
            }
            float w = (cols_count-1) * gap + width * cols_count;
			float h = (row_count-1)*gap+height*row_count;
			return new Vector2(w,h);

		}
        /// <summary>
        /// 列数不一致获取宽
        /// </summary>
        /// <param name="count"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="gap"></param>
        /// <param name="cols_count"></param>
        /// <returns></returns>
        public static Vector2 getContextSize(int count,int colCount, float width, float height, float gap, int cols_count = 1)
        {
            // Width and height are computed exactly as in the first overload, with the columns
            // taken from cols_count.
            int row_count = count / cols_count;
            //如果不是以cols_count的倍数
            if (count % cols_count > 0)
            {
                row_count++;
            }
            float w = (cols_count - 1) * gap + width * cols_count;
            float h = (row_count - 1) * gap + height * row_count;
            return new Vector2(w, h);

        }
        /// <summary>
        /// Like the first overload but with separate horizontal and vertical gaps: count 5, 2
        /// columns, height 50 and height_gap 5 give 3 rows and a height of 160.
        /// </summary>
        public static Vector2 getContextSize(int count, float width, float height, float width_gap, float height_gap, int cols_count = 1)
        {
            int row_count = count / cols_count;
            //如果不是以cols_count的倍数
            if (count % cols_count > 0)
            {
                row_count++;
            }
            float w =  (cols_count - 1) * width_gap  + width * cols_count ;
            float h = (row_count - 1) * height_gap +   height * row_count;
            return new Vector2(w, h);
        }

        /// <summary>
        /// 不规则cell获取context
        /// </summary>
        /// <param name="rows"></param>
        /// <param name="height_gap"></param>
        /// <param name="contextArea"></param>
        /// <param name="colCount"></param>
        /// <returns></returns>
        public static Vector2 getContentSize_irregular(List<RectTransform> rows, float height_gap, RectTransform contextArea, int colCount =1)
        {
            // Adds each item's height plus one height_gap, so the total includes a gap after the
            // last item; heights 40 and 60 with gap 10 give 120. total_width ends up as the last
            // item's width.
            float total_height = 0;
            float total_width = 0;
            foreach (RectTransform rectItem in rows)
            {
                total_height += rectItem.sizeDelta.y + height_gap;
                total_width = rectItem.sizeDelta.x;
            }

            // Only the content height changes; its width is kept.
            contextArea.sizeDelta = new Vector2(contextArea.sizeDelta.x, total_height);

            Vector2 context_size = new Vector2(total_width, total_height);
            int i = 0;
            int rowIndex = 0;
            float lastHeigth = 0;
            foreach (RectTransform rectItem in rows)
            {
                // Each item is centred at half the width and placed below the earlier items, with
                // its centre at minus (the heights above it, plus half its own height, plus one
                // gap per earlier row). Example: a 60-high item after a 40-high one with gap 10
                // gets y = -40 - 30 - 10 = -80.
                Vector2 pos = new Vector2(total_width / 2, 0 - lastHeigth - rectItem.sizeDelta.y / 2 - height_gap * (rowIndex));
                lastHeigth += rectItem.sizeDelta.y;

                Vector3 tempPos = new Vector3(pos.x, pos.y, 0);
                rectItem.anchoredPosition = tempPos;

                // The item is moved 500 units below its place in 0.01 s and then tweened back up.
                // The sequence is not stored; DOTween plays it on its own once it is created.
                Sequence sq = DOTween.Sequence();
                sq.Append(rectItem.DOAnchorPosY(tempPos.y - 500, 0.01f));
                sq.Append(rectItem.DOAnchorPosY(tempPos.y, 0.1f + i * 0.1f));
                rowIndex++;
            }
            return context_size;
        }
        // 动态计算位置
        public static Vector2 getPos(int row,int col,float width,float height,float gap,float pyx,float pyy){
			// Each column adds one cell width plus one gap to pyx, and each row takes one cell
			// height plus one gap off pyy, so row 0, column 0 sits exactly at (pyx, pyy). Example:
			// row 1, column 2, cells 100x50, gap 10 give x = pyx + 220 and y = pyy - 60.
			float x = col*gap + width*col + pyx;
			float y = pyy-(row*gap + height*row);
			return new Vector2(x,y);
		}
        public static Vector2 getPos(int row, int col, float width, float height, float width_gap, float height_gap, float pyx, float pyy)
        {
            float x = col * width_gap + width * col + pyx;
            float y = pyy - (row * height_gap + height * row);
            return new Vector2(x, y);
        }
        /// <summary>
        /// 根据根节点的坐标来计算节点位置
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="last_width"></param>
        /// <param name="last_height"></param>
        /// <param name="width_gap"></param>
        /// <param name="height_gap"></param>
        /// <param name="pyx"></param>
        /// <param name="pyy"></param>
        /// <returns></returns>
        public static Vector2 getPosFromLastverticality(int row, int col, float last_width,float last_height, float width_gap, float height_gap, float pyx, float pyy)
        {
            // Uses the accumulated width and height of the earlier cells in place of a fixed cell
            // size, adding only the gaps for each row and column.
            float x = col * width_gap + last_width  + pyx;
            float y = pyy - (row * height_gap + last_height);
            return new Vector2(x, y);
        }

        /// <summary>
        /// 更新高度
        /// </summary>
        /// <param name="gridSize"></param>
        /// <param name="colCount"></param>
        /// <param name="width_gap"></param>
        /// <param name="height_gap"></param>
        /// <param name="rows"></param>
        /// <param name="contextArea"></param>
        /// <returns></returns>
        public static void updateScaleContextRowsAndCols(Vector2 gridSize, int colCount, float width_gap, float height_gap, List<RectTransform> rows,
             RectTransform contextArea){
            int rowCount = 0;
            // The full grid size is computed, but only its height is written back to the content
            // area; the grid width is used just for centring the cells.
            Vector2 context_size = getContextSize(rows.Count, gridSize.x, gridSize.y, width_gap,height_gap, colCount);
            contextArea.sizeDelta = new Vector2(contextArea.sizeDelta.x, context_size.y);
            int j = 0;
            foreach (RectTransform rectItem in rows)
            {
               // Integer division gives the row and j % colCount gives the column: with 3 columns,
               // item 4 lands in row 1, column 1. The round trip through text and Parse leaves the
               // value unchanged.
               rowCount = int.Parse((j / colCount).ToString());
               RectTransform row_pk_item = rectItem;
               // The offsets put cell (0,0) at the top left of a grid centred on the anchored
               // origin: x starts half a grid width to the left plus half a cell, and y half the
               // grid height up minus half a cell. Example: 2 columns of width 100 with gap 10
               // give a grid width of 210 and column x values of -55 and 55.
               Vector2 pos = getPos(rowCount, j % colCount, gridSize.x, gridSize.y, width_gap,height_gap, -context_size.x / 2 + gridSize.x / 2, context_size.y / 2 - gridSize.y / 2);

               Vector3 tempPos = new Vector3(pos.x, pos.y, 0);
               row_pk_item.anchoredPosition = tempPos;

               Sequence sq = DOTween.Sequence();
               sq.Append(row_pk_item.DOAnchorPosY(tempPos.y  - 500, 0.01f));
               // Each row's rise takes 0.1 s longer than the row above it, so the rows settle from
               // top to bottom.
               sq.Append(row_pk_item.DOAnchorPosY(tempPos.y, 0.1f+rowCount*0.1f));
               j++;
            }
        }

         public static void updateScrollContext(Vector2 gridSize, int colCount, float gap, List<RectTransform> rows,
             RectTransform contextArea)
        {
         	int rowCount = 0;
            // Uses the single-gap overload, so the same gap applies between columns and between
            // rows.
            Vector2 context_size = getContextSize(rows.Count, gridSize.x, gridSize.y, gap, colCount);
            contextArea.sizeDelta = new Vector2(contextArea.sizeDelta.x, context_size.y);
            int j = 0;
            foreach (RectTransform rectItem in rows)
            {
               rowCount = int.Parse((j / colCount).ToString());
               RectTransform row_pk_item = rectItem;
               Vector2 pos = getPos(rowCount, j % colCount, gridSize.x, gridSize.y, gap, -context_size.x / 2 + gridSize.x / 2, context_size.y / 2 - gridSize.y / 2);

               Vector3 tempPos = new Vector3(pos.x, pos.y, 0);
               row_pk_item.anchoredPosition = tempPos;

               Sequence sq = DOTween.Sequence();
               sq.Append(row_pk_item.DOAnchorPosY(tempPos.y  - 500, 0.01f));
               sq.Append(row_pk_item.DOAnchorPosY(tempPos.y, 0.1f+rowCount*0.1f));
               j++;
            }

        }
    }
		
}

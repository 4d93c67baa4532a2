/*
 * Rebuilds a paragraph whose Run texts hold numbered placeholders such as {0}, replacing each
 * placeholder with an inline taken from later in the same paragraph. All inlines are first moved
 * into a temporary list, then each Run's text is split at the braces into new Runs and the
 * referenced inlines are appended in order. Inlines that are not Runs are appended unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;

namespace Nokia.DeviceHub.Utils
{
    public class LocalizationHelper
    {
        public static void GenerateParagraphContent(Paragraph paragraph)
        {
            List<Inline> tempInlines = new List<Inline>();
            InlineCollection paragraphInlines = paragraph.Inlines;
            int numberOfElements = paragraph.Inlines.Count;

            int idx = 0;
            // Detaches every inline so the same objects can be appended again to the emptied
            // collection.
            while(paragraph.Inlines.Count > 0)
            {
                Inline removedElement = paragraph.Inlines[0];
                paragraph.Inlines.RemoveAt(0);
                tempInlines.Add(removedElement);
            }

            int currentIdx = 0;
            while (idx < numberOfElements)
            {
                Run run = tempInlines[idx] as Run;
                currentIdx = idx + 1;
                if (run != null)
                {
                    string text = run.Text;
                    while (text.Length > 0)
                    {
                        int regionStart = text.IndexOf('{');
                        if (regionStart != -1)
                        {
                            string leadingText = text.Substring(0, regionStart);
                            text = text.Substring(regionStart + 1);
                            Run newRun = new Run();
                            newRun.Text = leadingText;
                            paragraphInlines.Add(newRun);

                            // With no closing brace the rest of the text is processed as ordinary
                            // text on the next pass, without the opening brace.
                            int regionEnd = text.IndexOf('}');
                            if (regionEnd != -1)
                            {
                                string indexText = text.Substring(0, regionEnd);
                                text = text.Substring(regionEnd + 1);
                                // Int32.Parse throws FormatException when the text between the
                                // braces is not a number.
                                int runIdx = Int32.Parse(indexText);
                                // Placeholder n maps to index idx + 2 + 2n: for a Run at index 0,
                                // {0} picks inline 2 and {1} picks inline 4.
                                runIdx = idx + 1 + runIdx * 2 + 1;
                                // currentIdx is pushed past the furthest referenced inline so the
                                // outer loop skips inlines already consumed; after {1} in the Run
                                // at index 0, the next pass starts at 5.
                                if (runIdx >= currentIdx)
                                    currentIdx = runIdx + 1;

                                paragraphInlines.Add(tempInlines[runIdx]);
                            }
                        }
                        else
                        {
                            Run newRun = new Run();
                            newRun.Text = text;
                            paragraphInlines.Add(newRun);
                            text = string.Empty;
                        }
                    }
                }
                else
                {
                    paragraphInlines.Add(tempInlines[idx]);
                }
                idx = currentIdx;
            }
        }
    }
}

using UnityEngine;

namespace Logic
{
    public class QuizData
    {
        public string QusStr;
        public int CorrectIndex;//It should be 0 or 1 or 2 or 3
        public int AnswerIndex;

        //当用户选择选项后需要讲回答的序列保存下来
        //选项会根据Quiz内容决定
        //SimpleQuiz:正确 + 错误
        public string[] QusOptions;

        public Texture2D QuizPic;

        /// <summary>
        /// AnswerIndex starts at -1, so IsCorrect stays false until an answer is saved, given a
        /// non-negative CorrectIndex.
        /// </summary>
        public QuizData(string Q, string[] Options, int correctIndex, Texture2D QuizTex2 = null)
        {
            //Until Selected
            AnswerIndex = -1;

            QusStr = Q;
            QusOptions = Options;

            CorrectIndex = correctIndex;

            //Image
            QuizPic = QuizTex2;
        }

        /// <summary>
        /// 判断是否是是否问题
        /// </summary>
        /// <returns></returns>
        public bool IsTrueOrFalseQuiz()
        {
            // True/false when the first option is exactly "true"; an empty options array throws.
            return QusOptions[0] == "true";
        }

        /// <summary>
        /// 保存用户选择的答案，选项序号
        /// 正确答案的序号=0/1/2/3
        /// </summary>
        public void AnswerQuiz(int index)
        {
            AnswerIndex = index;
        }

        /// <summary>
        /// 判断用户选择的答案是否正确
        /// </summary>
        /// <returns></returns>
        public bool IsCorrect()
        {
            // Plain index comparison with no range check on either value.
            return AnswerIndex == CorrectIndex;
        }
    }
}

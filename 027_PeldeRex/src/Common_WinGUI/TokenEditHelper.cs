/*
 * Adds, selects and removes tokens in a DevExpress TokenEdit from IToken objects, and finds the
 * properties of a type that carry the token value and description attributes. Tokens are matched
 * by comparing their values converted with ToString("", ""), so two tokens whose values convert to
 * the same text count as one. Add and remove calls wrap their changes in BeginUpdate and
 * EndUpdate. Selecting a token first adds it to the token list, then selects it and merges its
 * value into EditValue.
 */
using Common_AppLayer.Attributes;
using Common_AppLayer.Tokens;

using Common_Extensions.Conversions;

using DevExpress.XtraEditors;

using System.Linq;
using System.Reflection;

namespace Common_WinGUI
{

    public static partial class Helpers
    {
        public static class TokenEditHelper
        {
            /// <summary>
            /// A null token does nothing, and a token whose value is already in the list is not
            /// added again, so repeated calls have no further effect.
            /// </summary>
            public static void AddTokenIntoEditorTokenList(TokenEdit tokenEdit, IToken token)
            {
                if (token == null) return;
                tokenEdit.Properties.BeginUpdate();
                string tokenDesc = token.GetDescription();
                object tokenValue = token.GetValue();
                //check if not selected
                if ((tokenEdit.Properties.Tokens.Where(t => t.Value.ToString("", "") == tokenValue.ToString("", "")).ToList() ?? new List<TokenEditToken>()).Count == 0)
                    tokenEdit.Properties.Tokens.AddToken(tokenDesc, tokenValue);
                tokenEdit.Properties.EndUpdate();
            }
            /// <summary>
            /// اضافه کردن کلمات کلیدی به ورودی
            /// </summary>
            /// <param name="tokenEdit"></param>
            /// <param name="tokenList"></param>
            public static void AddTokenIntoTokenEdit(TokenEdit tokenEdit, IEnumerable<IToken> tokenList)
            {
                // A null list does nothing. Each token is checked against the list as it grows, so
                // duplicates within tokenList are added only once.
                if (tokenList == null) return;
                tokenEdit.Properties.BeginUpdate();

                foreach (IToken token in tokenList)
                {
                    if (
                        !tokenEdit.Properties.Tokens.Where(t => t.Value.ToString("", "") == token.GetValue().ToString("", "")).Any()
                        )
                        tokenEdit.Properties.Tokens.AddToken(token.GetDescription(), token.GetValue());
                }
                tokenEdit.Properties.EndUpdate();
            }
            /// <summary>
            /// اضافه کردن کلمات کلیده به کرتل توکن ادیت
            /// </summary>
            /// <param name="tokenEdit"></param>
            /// <param name="token"></param>
            public static void SetSelectedItemsIntoTokenEdit(TokenEdit tokenEdit, IToken token)
            {
                // Takes the current selection and then adds the new token; the result is used to
                // extend EditValue below.
                List<TokenEditToken> objects = tokenEdit.SelectedItems?.ToList() ??
                    new List<TokenEditToken>();

                AddTokenIntoEditorTokenList(tokenEdit, token);
                tokenEdit.SelectItem(token.GetValue());

                objects.Add(new TokenEditToken(token.GetDescription()!, token.GetValue()));
                // With no EditValue, the collected list becomes the value. When EditValue is an
                // IList<object>, only values not yet present are appended; other EditValue types
                // are left unchanged. Example: [1] plus token 2 becomes [1, 2], and adding 1 again
                // leaves it as is.
                if (tokenEdit.EditValue == null)
                {
                    tokenEdit.EditValue = objects;
                }
                else if (tokenEdit.EditValue is System.Collections.Generic.IList<object> editValueObjs)
                {
                    foreach (var item in objects)
                    {
                        if (!editValueObjs!.Contains(item.Value))
                            editValueObjs!.Add(item.Value);
                    }
                }
            }
            /// <summary>
            /// حذف کردن کلمه کلیدی از آیتم های توکن ادیت
            /// </summary>
            /// <param name="tokenEdit"></param>
            /// <param name="token"></param>
            public static void RemoveTokenFromTokenEdit(TokenEdit? tokenEdit, IToken token)
            {
                // A null token does nothing; removal is attempted only when a token with the same
                // value text is present.
                if (token == null) return;
                tokenEdit!.Properties.BeginUpdate();
                string tokenDesc = token.GetDescription()!;
                object tokenValue = token.GetValue();
                //check if it exists
                if ((tokenEdit.Properties.Tokens.Where(t => t.Value.ToString("", "") == tokenValue.ToString("", "")).ToList() ?? new List<TokenEditToken>()).Count != 0)
                    tokenEdit.Properties.Tokens.Remove(new TokenEditToken(token.GetDescription()!, token.GetValue()));
                tokenEdit.Properties.EndUpdate();

            }

            /// <summary>
            /// Clears only the list of available tokens; EditValue is not touched here.
            /// </summary>
            public static void ClearAllTokensFromTokenEdit(TokenEdit? tokenEdit)
            {
                tokenEdit!.Properties.Tokens.Clear();
            }

            /// <summary>
            /// Adds and selects each keyword of the list in the token editor.
            /// </summary>
            /// <param name="tokenEdit"></param>
            /// <param name="tokenList"></param>
            public static void SetSelectedItemsIntoTokenEdit(TokenEdit tokenEdit, List<IToken> tokenList)
            {
                // Each token goes through the single-token overload in list order, so each one is
                // added, selected and merged into EditValue.
                foreach (IToken token in tokenList)
                {
                    SetSelectedItemsIntoTokenEdit(tokenEdit, token);
                }
            }

            /// <summary>
            /// متدی که در این کرتل ویژگی هایی که کلمه کلیدی را دارند پیدا می کنیم
            /// </summary>
            /// <param name="type"></param>
            /// <returns></returns>
            public static TokenPropertyResult GetTokenByAttribute(Type type)
            {
                // Takes the first property found with TokenValueAttribute and the first with
                // TokenDescriptionAttribute, and stops once both are set. One property can fill
                // both slots, and either slot stays null if no property carries that attribute.
                TokenPropertyResult tokenProperties;
                tokenProperties = new TokenPropertyResult();
                foreach (var prop in type.GetProperties())
                {
                    if (tokenProperties.Id_FieldInfo == null)
                        if (prop.GetCustomAttribute(typeof(TokenValueAttribute)) is not null)
                        {
                            tokenProperties.Id_FieldInfo = prop;
                        }
                    if (tokenProperties.Description_FieldInfo == null)
                        if (prop.GetCustomAttribute(typeof(TokenDescriptionAttribute)) is not null)
                        {
                            tokenProperties.Description_FieldInfo = prop;
                        }
                    if (tokenProperties.Id_FieldInfo != null && tokenProperties.Description_FieldInfo != null)
                        return tokenProperties;
                }
                return tokenProperties;
            }
            /// <summary>
            /// Holds the two properties that were found; being a struct, it is passed around as a
            /// copy.
            /// </summary>
            public struct TokenPropertyResult
            {
                public PropertyInfo Id_FieldInfo { get; set; }
                public PropertyInfo Description_FieldInfo { get; set; }
            }
        }
    }
}

/*
 * Declares the handler signature that both reporters' level-change events use.
 */
namespace CaldeNor
{
        public delegate void ProcessLevelChangedHandler(object sender, ProcessLevelChangedArgs e);
}

/*
 * Tracks brace nesting depth over lines fed in one at a time, so a caller can find where a block
 * closes. Conditional-compilation directives are followed on a stack of branch flags. This keeps
 * braces in #else or #elif branches from being counted twice alongside the first branch's braces.
 */
using System.Collections.Generic;

    internal sealed class BlockDepthTracker {
        private int _directiveDepth;

        public int Depth { get; private set; }

        private Stack<bool> _activeBranches = new Stack<bool>();

        public BlockDepthTracker() {
        }

        public BlockDepthTracker(int depth) {
            Depth = depth;
        }

        /// <summary>
        /// Returns true only for a brace line that changed Depth. blockClosed is set when a closing
        /// brace brings Depth to zero or below; for example, Depth 1 drops to 0 and reports the
        /// block closed. Directives are tracked only when no brace matched.
        /// </summary>
        public bool ProcessLine(string line, out bool blockClosed) {
            blockClosed = false;
            if (line.Length == 0)
                return false;

            // Braces count only when no directive is open or the innermost branch is active. The
            // first #if branch counts as active when its enclosing branch is active.
            if (_activeBranches.Count == 0 || _activeBranches.Peek()) {
                if (CodeLines.IsClosingBrace(line)) {
                    --Depth;
                    if (Depth <= 0)
                        blockClosed = true;
                    return true;
                } else if (line == "{" || (LineText.EndsWithChar(line, '{') && !LineText.StartsWithText(line, Tokens.NonBlockPrefix))) {
                    ++Depth;
                    return true;
                }
            }

            if (!App.IgnoresDirectives)
                TrackDirective(line);
            return false;
        }

        private void TrackDirective(string line) {
            if (App.IgnoresDirectives)
                return;

            if (line.Length == 0)
                return;

            if ((App.UsesVbDirectives && LineText.StartsWithText(line, "#If")) || (!App.UsesVbDirectives && LineText.StartsWithText(line, "#if"))) {
                ++_directiveDepth;
                // A new #if branch is active only if its enclosing branch is active, so directives
                // nested inside an ignored branch stay ignored.
                _activeBranches.Push(_activeBranches.Count == 0 || _activeBranches.Peek());
            } else if ((App.UsesVbDirectives && LineText.StartsWithText(line, "#Else")) || (!App.UsesVbDirectives && (LineText.StartsWithText(line, "#elif") || LineText.StartsWithText(line, "#else")))) {
                if (_activeBranches.Count > 0)
                    _activeBranches.Pop();
                // Each #else or #elif replaces the current branch with an inactive one. As a
                // result, only the first branch of a directive counts braces.
                _activeBranches.Push(false);
            } else if ((App.UsesVbDirectives && LineText.StartsWithText(line, "#End If")) || (!App.UsesVbDirectives && LineText.StartsWithText(line, "#endif"))) {
                if (_directiveDepth > 0)
                    --_directiveDepth;
                if (_activeBranches.Count > 0)
                    _activeBranches.Pop();
            }
        }
    }

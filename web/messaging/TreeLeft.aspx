<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.TreeLeft" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>用户类型</title></head>
<body>
<div id="tree"></div>
<script>
    // the tree of user types: nodes['<parent>_<id>'] = 'text:<text>;method:<script>'
    var tree = { nodes: {}, focused: null, focus: function (id) { this.focused = id; } };
    tree.nodes['0_-1'] = 'text:用户类型;method:changeurl("-1")';
    <%= srcipt %>
    function changeurl(id) {
        parent.frames['rightframe'].location.href = 'UserTypeInfoEdit.aspx?id=' + encodeURIComponent(id);
    }
    (function () {
        var children = {};
        for (var key in tree.nodes) {
            var i = key.indexOf('_'), p = key.substring(0, i);
            (children[p] = children[p] || []).push(key.substring(i + 1));
        }
        function fields(node) {
            var f = {};
            node.split(';').forEach(function (kv) { var i = kv.indexOf(':'); f[kv.substring(0, i)] = kv.substring(i + 1); });
            return f;
        }
        function build(p) {
            var ul = document.createElement('ul');
            (children[p] || []).forEach(function (id) {
                var f = fields(tree.nodes[p + '_' + id]), li = document.createElement('li'), a = document.createElement('a');
                a.href = '#'; a.textContent = f.text;
                a.onclick = function () { eval(f.method); return false; };
                if (id == tree.focused) a.style.fontWeight = 'bold';
                li.appendChild(a);
                if (children[id]) li.appendChild(build(id));
                ul.appendChild(li);
            });
            return ul;
        }
        document.getElementById('tree').appendChild(build('0'));
    })();
</script>
</body>
</html>
